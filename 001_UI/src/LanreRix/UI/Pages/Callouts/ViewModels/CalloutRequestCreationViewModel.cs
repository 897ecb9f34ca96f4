/*
 * Creates a callout request inside an on-call shift. The form starts with a one-hour period from
 * the shift's start. Lists and defaults are loaded when the view model is assigned. Sending saves
 * the request and hands the result to the shared completion step.
 */
using System.Collections.Generic;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.UI.Pages.Calendar.EventOperations;
using LanreRix.UI.Pages.Callouts.Models;
using LanreRix.UI.Pages.Common.Models;

namespace LanreRix.UI.Pages.Callouts.ViewModels;

/// <summary>
///     Registers a callout request on an on-call shift.
/// </summary>
public sealed class CalloutRequestCreationViewModel : CalloutRequestViewModelBase
{
    public CalloutRequestCreationViewModel(PlannedShiftEventViewModel parentEvent, CalloutDomainModel calloutDomainModel, Action<IEnumerable<CalendarEventOperation>> performedOperations)
        : base(null, parentEvent, calloutDomainModel, performedOperations)
    {
        FromTime = parentEvent.Start.TimeOfDay;
        // End time and end date both come from the start plus one hour. A shift starting at 23:30
        // therefore gives an end of 00:30 on the following day rather than an end before the
        // start.
        ToTime = parentEvent.Start.AddHours(1).TimeOfDay;
        EndDate = parentEvent.Start.AddHours(1).Date;
        // Can run only when the form is complete and no operation is under way.
        SendRequestCommand = Command("SendRequestCommand", SendRequestAsync, () => IsComplete && !IsWorking);
    }

    public ICommand SendRequestCommand { get; }

    /// <summary>
    /// No stored keys exist yet, so both selections fall back to the default values.
    /// </summary>
    public override Task OnViewModelAssigned() => ProgressScopeAsync(() => LoadAsync(null, null));

    private async void SendRequestAsync()
    {
        await ProgressScopeAsync(async () =>
        {
            var request = await DomainModel.CreateCalloutRequest(ParentEvent.DepartmentCode, ParentEvent.UniqueKey.Key, Start, End, Comment ?? string.Empty, SelectedReasonCode?.Key, SelectedShiftCategory?.Key);
            // When the service returns no request, nothing is reported to the calendar and the
            // page stays open.
            if (request is not null)
            {
                await CompleteAsync(request, null);
            }
        });
    }
}
