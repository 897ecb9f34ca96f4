/*
 * Declares navigation to the callout pages, each tied to the on-call planned shift that is the
 * callout's parent event. Each task yields the view model of the opened page.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.UI.Pages.Calendar.EventOperations;
using LanreRix.UI.Pages.Callouts.ViewModels;
using LanreRix.UI.Pages.Common.Models;

namespace LanreRix.UI.Pages.Calendar.Services.Navigation
{
    public interface ICalloutNavigationService
    {
        /// <summary>
        /// Takes no callback; the planned callout page only shows the callout and has no commands.
        /// </summary>
        Task<PlannedCalloutDetailViewModel> NavigateToPlannedCalloutDetailPageAsync(IOwnerContext ownerContext, PlannedCalloutEventViewModel plannedCalloutEvent, PlannedShiftEventViewModel parentEvent);

        Task<CalloutRequestDetailViewModel> NavigateToCalloutRequestDetailPageAsync(IOwnerContext ownerContext, CalloutRequestEventViewModel calloutRequestIEvent, PlannedShiftEventViewModel parentEvent, Action<IEnumerable<CalendarEventOperation>> performedOperations);

        /// <summary>
        /// Starts from the planned shift alone, as the request does not exist yet.
        /// </summary>
        Task<CalloutRequestCreationViewModel> NavigateToCalloutRequestCreationPageAsync(IOwnerContext ownerContext, PlannedShiftEventViewModel plannedShiftIEvent, Action<IEnumerable<CalendarEventOperation>> performedOperations);
    }
}
