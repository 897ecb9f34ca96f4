/*
 * Shows one callout request of an on-call shift without changing it. Its dates and times are split
 * from the request's start and end, next to its status, the processor's comment, and the shift
 * category and reason code looked up once the view model is assigned. While the request is
 * unprocessed, it can be opened for editing, which pushes the edit page. It can also be deleted,
 * which tells the server, reports a delete operation to the calendar through the callback and goes
 * back.
 */
using System.Collections.Generic;
using Galbemex.Wfm.LanreRix.Logic.Callouts.Models;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.Logic.Common.Models;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.ExtensionMethods;
using LanreRix.UI.BaseClasses.ComponentModel;
using LanreRix.UI.Pages.Calendar.EventOperations;
using LanreRix.UI.Pages.Callouts.Models;
using LanreRix.UI.Pages.Callouts.Views;
using LanreRix.UI.Pages.Common.Models;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Pages.Callouts.ViewModels;

/// <summary>
///     A callout request on an on-call shift; an unprocessed one can be edited or deleted.
/// </summary>
public sealed class CalloutRequestDetailViewModel : AppPageViewModel
{
    private readonly CalloutDomainModel _CalloutDomainModel;
    private readonly CalloutRequestEventViewModel _CalloutRequest;
    private readonly PlannedShiftEventViewModel _ParentEvent;
    private readonly Action<IEnumerable<CalendarEventOperation>> _PerformedOperations;
    private readonly IProperty<ShiftCategoryModel?> _SelectedShiftCategory;
    private readonly IProperty<ReasonCodeModel?> _SelectedReasonCode;

    public CalloutRequestDetailViewModel(CalloutDomainModel calloutDomainModel, CalloutRequestEventViewModel calloutRequest, PlannedShiftEventViewModel parentEvent, Action<IEnumerable<CalendarEventOperation>> performedOperations, IOwnerContext ownerContext)
        : base(ownerContext)
    {
        _CalloutDomainModel = calloutDomainModel ?? throw new ArgumentNullException(nameof(calloutDomainModel));
        _CalloutRequest = calloutRequest ?? throw new ArgumentNullException(nameof(calloutRequest));
        _ParentEvent = parentEvent ?? throw new ArgumentNullException(nameof(parentEvent));
        _PerformedOperations = performedOperations ?? throw new ArgumentNullException(nameof(performedOperations));
        _SelectedShiftCategory = Property<ShiftCategoryModel?>("SelectedShiftCategory");
        _SelectedReasonCode = Property<ReasonCodeModel?>("SelectedReasonCode");

        // Edit stays available while an operation is running; delete does not.
        EditRequestCommand = Command("EditRequestCommand", EditRequestAsync, () => IsEditable);
        DeleteRequestCommand = Command("DeleteRequestCommand", DeleteRequestAsync, () => IsEditable && !IsWorking);
    }

    public ICommand EditRequestCommand { get; }
    public ICommand DeleteRequestCommand { get; }

    public DateTime Start => _CalloutRequest.Start;
    public DateTime End => _CalloutRequest.End;
    public DateTime StartDate => Start.Date;
    public DateTime EndDate => End.Date;
    public TimeSpan FromTime => Start.TimeOfDay;
    public TimeSpan ToTime => End.TimeOfDay;
    public string Location => _CalloutRequest.Location;
    public RequestStatus Status => _CalloutRequest.RequestStatus;
    public bool IsEditable => Status == RequestStatus.Unprocessed;
    public ShiftCategoryModel? SelectedShiftCategory => _SelectedShiftCategory.Value;
    public ReasonCodeModel? SelectedReasonCode => _SelectedReasonCode.Value;
    /// <summary>
    /// False both when the request names no category and when its key is missing from the
    /// department's list.
    /// </summary>
    public bool IsShiftCategoryAvailable => SelectedShiftCategory is not null;
    public string? ProcessorComment => _CalloutRequest.RequestProcessorComment;
    /// <summary>
    /// A comment of only whitespace counts as none.
    /// </summary>
    public bool HasProcessorComment => !string.IsNullOrWhiteSpace(ProcessorComment);

    public override Task OnViewModelAssigned() => ProgressScopeAsync(async () =>
    {
        // The keys are read first because both lookups below match against them.
        var (shiftCategoryKey, reasonCodeKey) = await _CalloutDomainModel.GetCalloutRequestKeys(_CalloutRequest.EventModel);
        // The parent shift's department decides which lists are fetched; a key that is not found
        // leaves the selection null.
        _SelectedShiftCategory.Value = (await _CalloutDomainModel.GetShiftCategories(_ParentEvent.DepartmentCode)).FirstOrDefault(p => p.Key == shiftCategoryKey);
        _SelectedReasonCode.Value = (await _CalloutDomainModel.GetReasonCodes(_ParentEvent.DepartmentCode)).FirstOrDefault(p => p.Key == reasonCodeKey);
    });

    private async void EditRequestAsync()
    {
        // The edit view model gets the same callback, so its save reaches the calendar directly.
        // It then returns past this page, whose data would show the request as it was.
        var viewModel = new CalloutRequestEditViewModel(_CalloutDomainModel, _CalloutRequest, _ParentEvent, _PerformedOperations);
        await Shell.Current.GoToAsync<CalloutRequestEditPage>(viewModel);
    }

    private async void DeleteRequestAsync()
    {
        await ProgressScopeAsync(async () =>
        {
            // The calendar hears of the deletion only after the service call returns; if that call
            // throws, both the report and the navigation are skipped.
            await _CalloutDomainModel.DeleteCalloutRequest(_CalloutRequest.UniqueKey.Key);
            _PerformedOperations([CalendarEventOperation.Delete(_CalloutRequest.UniqueKey)]);
            await Shell.Current.GoBackAsync();
        });
    }
}
