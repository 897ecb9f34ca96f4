/*
 * Edits an existing callout request. The fields start from the request's current values. The
 * stored shift category and reason code keys are resolved before the lists are loaded. Saving
 * sends the request's key together with the new values, and the old calendar event is replaced
 * with the returned one.
 */
using System.Collections.Generic;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.Logic.Common.Models;
using LanreRix.UI.Pages.Calendar.EventOperations;
using LanreRix.UI.Pages.Callouts.Models;
using LanreRix.UI.Pages.Common.Models;

namespace LanreRix.UI.Pages.Callouts.ViewModels;

/// <summary>
///     Edits an unprocessed callout request.
/// </summary>
public sealed class CalloutRequestEditViewModel : CalloutRequestViewModelBase
{
    private readonly CalloutRequestEventViewModel _CalloutRequest;

    public CalloutRequestEditViewModel(CalloutDomainModel calloutDomainModel, CalloutRequestEventViewModel calloutRequest, PlannedShiftEventViewModel parentEvent, Action<IEnumerable<CalendarEventOperation>> performedOperations)
        : base(null, parentEvent, calloutDomainModel, performedOperations)
    {
        _CalloutRequest = calloutRequest ?? throw new ArgumentNullException(nameof(calloutRequest));
        // Dates and times are split here so the base class can join them again into Start and End.
        StartDate = calloutRequest.Start.Date;
        EndDate = calloutRequest.End.Date;
        FromTime = calloutRequest.Start.TimeOfDay;
        ToTime = calloutRequest.End.TimeOfDay;
        Comment = calloutRequest.RequestComment;
        UpdateRequestCommand = Command("UpdateRequestCommand", UpdateRequestAsync, () => IsComplete && !IsWorking);
    }

    public ICommand UpdateRequestCommand { get; }

    public RequestStatus RequestStatus => _CalloutRequest.RequestStatus;

    public bool IsStatusVisible => true;

    /// <summary>
    /// A key found neither on the event nor on the stored request falls back to the default values
    /// inside LoadAsync.
    /// </summary>
    public override Task OnViewModelAssigned() => ProgressScopeAsync(async () =>
    {
        var (shiftCategoryKey, reasonCodeKey) = await DomainModel.GetCalloutRequestKeys(_CalloutRequest.EventModel);
        await LoadAsync(shiftCategoryKey, reasonCodeKey);
    });

    private async void UpdateRequestAsync()
    {
        await ProgressScopeAsync(async () =>
        {
            var request = await DomainModel.EditCalloutRequest(_CalloutRequest.UniqueKey.Key, ParentEvent.DepartmentCode, ParentEvent.UniqueKey.Key, Start, End, Comment ?? string.Empty, SelectedReasonCode?.Key, SelectedShiftCategory?.Key);
            if (request is not null)
            {
                // Passing the old key makes completion report a delete before the add and go back
                // two pages.
                await CompleteAsync(request, _CalloutRequest.UniqueKey);
            }
        });
    }
}
