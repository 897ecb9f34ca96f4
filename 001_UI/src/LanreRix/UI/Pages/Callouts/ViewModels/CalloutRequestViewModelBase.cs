/*
 * Holds the form state shared by creating and editing a callout request, and the steps around
 * saving it. A derived class calls LoadAsync when its view model is assigned and gates its save
 * command on IsComplete. When saving, it reads Start, End and the selections, then calls
 * CompleteAsync with the saved request. Dates and times are kept apart, as whole dates plus
 * optional times of day, and are joined only in Start and End.
 */
using System.Collections.Generic;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Factories;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.Logic.Callouts.Models;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.ExtensionMethods;
using LanreRix.Resources;
using LanreRix.UI.BaseClasses.ComponentModel;
using LanreRix.UI.Pages.Calendar.EventOperations;
using LanreRix.UI.Pages.Callouts.Models;
using LanreRix.UI.Pages.Common.Models;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Pages.Callouts.ViewModels;

/// <summary>
///     What the callout request creation and edit pages share: the period within the on-call shift, shift category,
///     reason code and comment; and saving the request.
/// </summary>
public abstract class CalloutRequestViewModelBase : AppPageViewModel
{
    private readonly IProperty<DateTime> _StartDate;
    private readonly IProperty<DateTime> _EndDate;
    private readonly IProperty<TimeSpan?> _FromTime;
    private readonly IProperty<TimeSpan?> _ToTime;
    private readonly IProperty<List<ShiftCategoryModel>> _ShiftCategories;
    private readonly IProperty<ShiftCategoryModel?> _SelectedShiftCategory;
    private readonly IProperty<List<ReasonCodeModel>> _ReasonCodes;
    private readonly IProperty<ReasonCodeModel?> _SelectedReasonCode;
    private readonly IProperty<bool> _IsReasonCodeRequired;
    private readonly IProperty<string?> _Comment;

    protected CalloutRequestViewModelBase(IOwnerContext ownerContext, PlannedShiftEventViewModel parentEvent, CalloutDomainModel calloutDomainModel, Action<IEnumerable<CalendarEventOperation>> performedOperations)
        : base(ownerContext)
    {
        ParentEvent = parentEvent ?? throw new ArgumentNullException(nameof(parentEvent));
        DomainModel = calloutDomainModel ?? throw new ArgumentNullException(nameof(calloutDomainModel));
        PerformedOperations = performedOperations ?? throw new ArgumentNullException(nameof(performedOperations));

        // Both dates start on the shift's start date; derived constructors may move them.
        _StartDate = Property("StartDate", parentEvent.Start.Date);
        _EndDate = Property("EndDate", parentEvent.Start.Date);
        _FromTime = Property<TimeSpan?>("FromTime");
        _ToTime = Property<TimeSpan?>("ToTime");
        _ShiftCategories = Property("ShiftCategories", new List<ShiftCategoryModel>());
        _SelectedShiftCategory = Property<ShiftCategoryModel?>("SelectedShiftCategory");
        _ReasonCodes = Property("ReasonCodes", new List<ReasonCodeModel>());
        _SelectedReasonCode = Property<ReasonCodeModel?>("SelectedReasonCode");
        _IsReasonCodeRequired = Property("IsReasonCodeRequired", false);
        _Comment = Property<string?>("Comment");

        NavigateBackCommand = Command("NavigateBackCommand", () => Shell.Current.GoBackAsync());
    }

    protected PlannedShiftEventViewModel ParentEvent { get; }
    protected CalloutDomainModel DomainModel { get; }
    protected Action<IEnumerable<CalendarEventOperation>> PerformedOperations { get; }

    public ICommand NavigateBackCommand { get; }

    /// <summary>
    /// The setter drops any time of day, so the time comes only from FromTime and ToTime.
    /// </summary>
    public DateTime StartDate { get => _StartDate.Value; set => _StartDate.Value = value.Date; }
    public DateTime EndDate { get => _EndDate.Value; set => _EndDate.Value = value.Date; }
    public TimeSpan? FromTime { get => _FromTime.Value; set => _FromTime.Value = value; }
    public TimeSpan? ToTime { get => _ToTime.Value; set => _ToTime.Value = value; }
    /// <summary>
    /// A missing time counts as midnight here, but IsComplete rules that case out before a save.
    /// </summary>
    public DateTime Start => StartDate + (FromTime ?? TimeSpan.Zero);
    public DateTime End => EndDate + (ToTime ?? TimeSpan.Zero);
    public string Location => ParentEvent.Location;
    public List<ShiftCategoryModel> ShiftCategories => _ShiftCategories.Value;
    public ShiftCategoryModel? SelectedShiftCategory { get => _SelectedShiftCategory.Value; set => _SelectedShiftCategory.Value = value; }
    public List<ReasonCodeModel> ReasonCodes => _ReasonCodes.Value;
    public ReasonCodeModel? SelectedReasonCode { get => _SelectedReasonCode.Value; set => _SelectedReasonCode.Value = value; }
    public bool IsReasonCodesAvailable => ReasonCodes.Any();
    public bool IsReasonCodeAvailable => IsReasonCodesAvailable;
    public string? Comment { get => _Comment.Value; set => _Comment.Value = value; }
    /// <summary>
    /// Gives the views a property name as text rather than a value; the two name properties follow
    /// the same pattern.
    /// </summary>
    public string ShiftCategoryNameProperty => nameof(ShiftCategoryModel.Name);
    public string ShiftCategoryListHeaderText => AppLocalization.Request_SelectShiftCategory;
    public string ShiftCategorySearchBarPlaceHolder => AppLocalization.Request_SearchShiftCategory;
    public string ReasonCodeNameProperty => nameof(ReasonCodeModel.Name);
    public string ReasonCodeListHeaderText => AppLocalization.Request_SelectReasonCode;
    public string ReasonCodeListSearchBarPlaceHolder => AppLocalization.Request_SearchReasonCode;

    /// <summary>
    /// For example, a start date D at 22:00 and an end date D at 06:00 give an End before Start, so
    /// the form is incomplete. Moving the end date to D plus one day completes it. A reason code is
    /// demanded only when the service reports it as required.
    /// </summary>
    protected bool IsComplete =>
        FromTime is not null && ToTime is not null && End > Start &&
        (!_IsReasonCodeRequired.Value || SelectedReasonCode is not null);

    protected async Task LoadAsync(string? shiftCategoryKey, string? reasonCodeKey)
    {
        // The four queries run one after another, so the lists and the requirement flag are set
        // before any selection is chosen.
        var defaultValues = await DomainModel.GetDefaultValues();
        // New lists replace the old ones instead of being filled in place.
        _ShiftCategories.Value = (await DomainModel.GetShiftCategories(ParentEvent.DepartmentCode)).ToList();
        _ReasonCodes.Value = (await DomainModel.GetReasonCodes(ParentEvent.DepartmentCode)).ToList();
        _IsReasonCodeRequired.Value = await DomainModel.IsReasonCodeRequired();

        // Keys given by the caller win; only null keys take the defaults, and a null default
        // values object leaves them null.
        shiftCategoryKey ??= defaultValues?.ShiftCategoryKey;
        reasonCodeKey ??= defaultValues?.ReasonCodeKey;
        // Selections are matched by key against the lists just loaded; no match leaves the
        // selection empty.
        _SelectedShiftCategory.Value = ShiftCategories.FirstOrDefault(p => p.Key == shiftCategoryKey);
        _SelectedReasonCode.Value = ReasonCodes.FirstOrDefault(p => p.Key == reasonCodeKey);
    }

    /// <summary>
    ///     Tells the calendar of the saved request and goes back; an edited request goes back past its details page,
    ///     which shows the request as it was.
    /// </summary>
    protected async Task CompleteAsync(CalloutRequestEventModelBase? request, UniqueKey? replacedKey)
    {
        // The deletion of the replaced event is listed before the addition of its replacement.
        var operations = new List<CalendarEventOperation>();
        if (replacedKey is not null)
        {
            operations.Add(CalendarEventOperation.Delete(replacedKey));
        }

        // A null request still sends the deletion, if any, and still navigates.
        if (request is not null)
        {
            operations.Add(CalendarEventOperation.Add(request));
        }

        // The callback runs before the navigation starts.
        PerformedOperations(operations);
        // ".." goes back one page and "../.." goes back two.
        await Shell.Current.GoToAsync(replacedKey is null ? ".." : "../..");
    }
}
