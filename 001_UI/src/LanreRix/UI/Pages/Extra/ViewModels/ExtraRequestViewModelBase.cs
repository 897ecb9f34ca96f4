/*
 * Shared form state and logic for creating and editing an extra request. Choosing a department
 * reloads the shift codes, categories, reason codes and projects for it. Choosing a shift code
 * fills the times and category from it. Subclasses call LoadAsync, optionally
 * LoadDepartmentCodesAsync with a stored request, then GetTimes to build the save, and
 * CompleteAsync to tell the calendar and go back. Saving needs a department, a reason code, a
 * project when the department requires one, and either a shift code or both times.
 */
using System.Collections.Generic;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Factories;
using Galbemex.Wfm.LanreRix.Logic.Extra.Enums;
using Galbemex.Wfm.LanreRix.Logic.Extra.Models;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.ExtensionMethods;
using LanreRix.UI.BaseClasses.ComponentModel;
using LanreRix.UI.Pages.Calendar.DomainModels;
using LanreRix.UI.Pages.Calendar.EventOperations;
using LanreRix.UI.Pages.Extra.Factories;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Pages.Extra.ViewModels;

/// <summary>
///     What the create and edit extra request pages share: department, date, shift code or period with break,
///     shift category, reason (overtime) code, project, time off hours and comment; and saving the request.
/// </summary>
public abstract class ExtraRequestViewModelBase : AppPageViewModel
{
    private readonly IProperty<List<ExtraDepartmentViewModel>> _Departments;
    private readonly IProperty<ExtraDepartmentViewModel?> _SelectedDepartment;
    private readonly IProperty<DateTime> _Date;
    private readonly IProperty<List<ExtraShiftCodeModel>> _ShiftCodes;
    private readonly IProperty<ExtraShiftCodeModel?> _SelectedShiftCode;
    private readonly IProperty<List<ExtraShiftCategoryModel>> _ShiftCategories;
    private readonly IProperty<ExtraShiftCategoryModel?> _SelectedShiftCategory;
    private readonly IProperty<List<ReasonCodeViewModel>> _ReasonCodes;
    private readonly IProperty<ReasonCodeViewModel?> _SelectedReasonCode;
    private readonly IProperty<List<ReasonCodeViewModel>> _Projects;
    private readonly IProperty<ReasonCodeViewModel?> _SelectedProject;
    private readonly IProperty<TimeSpan?> _FromTime;
    private readonly IProperty<TimeSpan?> _ToTime;
    private readonly IProperty<TimeSpan?> _BreakStartTime;
    private readonly IProperty<TimeSpan?> _BreakEndTime;
    private readonly IProperty<double> _TimeOffHours;
    private readonly IProperty<string?> _Comment;
    /// <summary>
    /// The latest codes load started by a department change; it starts as completed, so awaiting it
    /// before any change returns at once.
    /// </summary>
    private Task _DepartmentCodesLoading = Task.CompletedTask;

    protected ExtraRequestViewModelBase(IOwnerContext ownerContext, CreateExtraRequestDomainModel extraDomainModel, Action<IEnumerable<CalendarEventOperation>> performedOperations)
        : base(ownerContext)
    {
        DomainModel = extraDomainModel ?? throw new ArgumentNullException(nameof(extraDomainModel));
        PerformedOperations = performedOperations ?? throw new ArgumentNullException(nameof(performedOperations));

        _Departments = Property("Departments", new List<ExtraDepartmentViewModel>());
        _SelectedDepartment = Property<ExtraDepartmentViewModel?>("SelectedDepartment");
        _Date = Property("Date", DateTime.Today);
        _ShiftCodes = Property("ShiftCodes", new List<ExtraShiftCodeModel>());
        _SelectedShiftCode = Property<ExtraShiftCodeModel?>("SelectedShiftCode");
        _ShiftCategories = Property("ShiftCategories", new List<ExtraShiftCategoryModel>());
        _SelectedShiftCategory = Property<ExtraShiftCategoryModel?>("SelectedShiftCategory");
        _ReasonCodes = Property("ReasonCodes", new List<ReasonCodeViewModel>());
        _SelectedReasonCode = Property<ReasonCodeViewModel?>("SelectedReasonCode");
        _Projects = Property("Projects", new List<ReasonCodeViewModel>());
        _SelectedProject = Property<ReasonCodeViewModel?>("SelectedProject");
        _FromTime = Property<TimeSpan?>("FromTime");
        _ToTime = Property<TimeSpan?>("ToTime");
        _BreakStartTime = Property<TimeSpan?>("BreakStartTime");
        _BreakEndTime = Property<TimeSpan?>("BreakEndTime");
        _TimeOffHours = Property("TimeOffHours", 0d);
        _Comment = Property<string?>("Comment");

        NavigateBackCommand = Command("NavigateBackCommand", () => Shell.Current.GoBackAsync());

        // The task is stored before it is awaited, so LoadAsync can wait for the same load. This
        // load passes no request, so it falls back on default selections.
        WhenChanged(_SelectedDepartment, async () => await (_DepartmentCodesLoading = LoadDepartmentCodesAsync(null)));
        WhenChanged(_SelectedShiftCode, () =>
        {
            if (_SelectedShiftCode.Value is { } shiftCode)
            {
                // The shift code's own times replace any period typed in. Its category is picked
                // if it is in the list; otherwise the current category stays.
                _FromTime.Value = shiftCode.FromTime.TimeOfDay;
                _ToTime.Value = shiftCode.ToTime.TimeOfDay;
                _SelectedShiftCategory.Value = ShiftCategories.FirstOrDefault(p => p.Key == shiftCode.CategoryKey) ?? _SelectedShiftCategory.Value;
            }
        });
    }

    protected CreateExtraRequestDomainModel DomainModel { get; }
    protected Action<IEnumerable<CalendarEventOperation>> PerformedOperations { get; }

    public ICommand NavigateBackCommand { get; }

    public List<ExtraDepartmentViewModel> Departments => _Departments.Value;
    public ExtraDepartmentViewModel? SelectedDepartment { get => _SelectedDepartment.Value; set => _SelectedDepartment.Value = value; }
    /// <summary>
    /// The setter drops the time part, so GetTimes can add times of day to it.
    /// </summary>
    public DateTime Date { get => _Date.Value; set => _Date.Value = value.Date; }
    public List<ExtraShiftCodeModel> ShiftCodes => _ShiftCodes.Value;
    public ExtraShiftCodeModel? SelectedShiftCode { get => _SelectedShiftCode.Value; set => _SelectedShiftCode.Value = value; }
    public List<ExtraShiftCategoryModel> ShiftCategories => _ShiftCategories.Value;
    public ExtraShiftCategoryModel? SelectedShiftCategory { get => _SelectedShiftCategory.Value; set => _SelectedShiftCategory.Value = value; }
    public List<ReasonCodeViewModel> ReasonCodes => _ReasonCodes.Value;
    public ReasonCodeViewModel? SelectedReasonCode { get => _SelectedReasonCode.Value; set => _SelectedReasonCode.Value = value; }
    public List<ReasonCodeViewModel> Projects => _Projects.Value;
    public ReasonCodeViewModel? SelectedProject { get => _SelectedProject.Value; set => _SelectedProject.Value = value; }
    public TimeSpan? FromTime { get => _FromTime.Value; set => _FromTime.Value = value; }
    public TimeSpan? ToTime { get => _ToTime.Value; set => _ToTime.Value = value; }
    public TimeSpan? BreakStartTime { get => _BreakStartTime.Value; set => _BreakStartTime.Value = value; }
    public TimeSpan? BreakEndTime { get => _BreakEndTime.Value; set => _BreakEndTime.Value = value; }
    public double TimeOffHours { get => _TimeOffHours.Value; set => _TimeOffHours.Value = value; }
    public string? Comment { get => _Comment.Value; set => _Comment.Value = value; }
    /// <summary>
    /// A shift code fixes the period, category and break, so those inputs are open only when no
    /// shift code is chosen.
    /// </summary>
    public bool IsShiftPeriodEnabled => SelectedShiftCode is null;
    public bool IsShiftCategoryEnabled => SelectedShiftCode is null;
    public bool IsBreakPeriodVisible => SelectedShiftCode is null;
    /// <summary>
    /// A null department hides projects; any visibility other than NotUsed shows them.
    /// </summary>
    public bool IsProjectSelectionVisible => SelectedDepartment is { ProjectVisibility: not ProjectVisibility.NotUsed };
    /// <summary>
    /// Names of the item properties to display, taken with nameof so they stay in step with the
    /// model types.
    /// </summary>
    public string ShiftCodeNameProperty => nameof(ExtraShiftCodeModel.Code);
    public string ShiftCategoryNameProperty => nameof(ExtraShiftCategoryModel.Name);
    public string ReasonCodeNameProperty => nameof(ReasonCodeViewModel.DisplayName);
    public string ProjectNameProperty => nameof(ReasonCodeViewModel.DisplayName);

    /// <summary>
    /// A shift code or a complete period is enough; a break is never required.
    /// </summary>
    public bool IsSaveButtonEnabled =>
        SelectedDepartment is not null &&
        SelectedReasonCode is not null &&
        (SelectedDepartment.ProjectVisibility != ProjectVisibility.Mandatory || SelectedProject is not null) &&
        (SelectedShiftCode is not null || (FromTime is not null && ToTime is not null)) &&
        !IsWorking;

    protected async Task LoadAsync(string? departmentCode)
    {
        var departments = new ExtraDepartmentViewModelFactory()
            .CreateViewModels(OwnerContext, await DomainModel.GetDepartmentModelsAsync())
            .ToList();
        _Departments.Value = departments;
        // The requested department is chosen if present, otherwise the first. An empty list leaves
        // no department, so no codes are loaded.
        _SelectedDepartment.Value = departments.FirstOrDefault(p => p.Code == departmentCode) ?? departments.FirstOrDefault();
        // Waits for the codes load started by the department change above, so callers see its
        // lists and selections.
        await _DepartmentCodesLoading;
    }

    protected async Task LoadDepartmentCodesAsync(ExtraRequestModel? request)
    {
        // Without a department, the lists and selections keep their old values.
        if (_SelectedDepartment.Value is not { } department)
        {
            return;
        }

        var overtimeCodeFactory = new ExtraOvertimeCodeViewModelFactory();
        _ShiftCodes.Value = (await DomainModel.GetShiftCodeModelsAsync(department.Code)).ToList();
        _ShiftCategories.Value = (await DomainModel.GetShiftCategoryModelsAsync(department.Code)).ToList();
        _ReasonCodes.Value = overtimeCodeFactory.CreateViewModels(OwnerContext, await DomainModel.GetOvertimeCodeModelsAsync(department.Code)).ToList();
        // NotUsed departments get an empty project list without asking the domain model.
        _Projects.Value = department.ProjectVisibility == ProjectVisibility.NotUsed ? [] : overtimeCodeFactory.CreateViewModels(OwnerContext, await DomainModel.GetProjectModelsAsync(department.Code)).ToList();

        // Setting the shift code runs its change handler, which fills the times and category. The
        // next line then prefers the request's category.
        _SelectedShiftCode.Value = ShiftCodes.FirstOrDefault(p => p.Key == request?.ShiftCodeKey);
        _SelectedShiftCategory.Value = ShiftCategories.FirstOrDefault(p => p.Key == request?.ShiftCategoryKey) ?? _SelectedShiftCategory.Value;
        // Without the request's reason code, a single available reason code is chosen
        // automatically; with two or more, the choice is left empty.
        _SelectedReasonCode.Value = ReasonCodes.FirstOrDefault(p => p.Key == request?.ReasonCodeKey) ?? (ReasonCodes.Count == 1 ? ReasonCodes[0] : null);
        // The shift code and project are cleared when nothing matches, unlike the category, which
        // keeps its previous value.
        _SelectedProject.Value = Projects.FirstOrDefault(p => p.Key == request?.ProjectKey);
    }

    /// <summary>
    ///     The request's times on its date: the shift code's, or the period given (ending the next day when it ends
    ///     before it starts), with the break.
    /// </summary>
    protected (DateTime? From, DateTime? To, DateTime? PauseFrom, double? PauseHours) GetTimes()
    {
        // With a shift code, all times are null and are left to the shift code.
        if (SelectedShiftCode is not null)
        {
            return (null, null, null, null);
        }

        DateTime? from = FromTime is { } fromTime ? Date + fromTime : null;
        DateTime? to = ToTime is { } toTime ? Date + toTime : null;
        // An end not after the start means the period crosses midnight: 22:00 to 06:00 gets an end
        // of 06:00 on the next day, and equal times give a 24-hour period.
        if (from is not null && to is not null && to <= from)
        {
            to = to.Value.AddDays(1);
        }

        DateTime? pauseFrom = BreakStartTime is { } breakStart ? Date + breakStart : null;
        // A break before the start belongs to the next day: with 22:00 to 06:00, a break at 02:00
        // moves to the next day. The lifted comparison is false when either side is null, so
        // nothing moves then.
        if (pauseFrom < from)
        {
            pauseFrom = pauseFrom.Value.AddDays(1);
        }

        // Break length in hours, adding 24 when the break crosses midnight: 23:30 to 00:30 gives
        // -23 + 24 = 1. It is null unless both break ends are set, and equal ends give 0.
        double? pauseHours = BreakStartTime is { } start && BreakEndTime is { } end ? (end - start).TotalHours + (end < start ? 24 : 0) : null;
        return (from, to, pauseFrom, pauseHours);
    }

    /// <summary>
    ///     Tells the calendar of the saved request and goes back.
    /// </summary>
    protected async Task CompleteAsync(ExtraRequestModel? request, UniqueKey? replacedKey)
    {
        var operations = new List<CalendarEventOperation>();
        if (replacedKey is not null)
        {
            // The delete comes first so that an edited request replaces its old event.
            operations.Add(CalendarEventOperation.Delete(replacedKey));
        }

        // If the saved event cannot be read back, the list may be empty, but it is still reported
        // and the page still closes.
        if (request is not null && await DomainModel.GetExtraRequestEventAsync(request.Key) is { } eventModel)
        {
            operations.Add(CalendarEventOperation.Add(eventModel));
        }

        PerformedOperations(operations);
        await Shell.Current.GoBackAsync();
    }
}
