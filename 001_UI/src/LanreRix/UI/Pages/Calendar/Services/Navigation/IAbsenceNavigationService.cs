/*
 * Declares navigation to the absence pages: a planned absence's details, a new absence request,
 * and an absence request's details. Each method's task yields the view model of the page it
 * opened, so the caller can keep working with it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.UI.Pages.Absence.ViewModels;
using LanreRix.UI.Pages.Calendar.EventOperations;
using LanreRix.UI.Pages.Calendar.Models;
using LanreRix.UI.Pages.Common.Models;

namespace LanreRix.UI.Pages.Calendar.Services.Navigation
{
    public interface IAbsenceNavigationService
    {
        /// <summary>
        /// Takes the calendar's list of events in place of a callback for performed operations.
        /// </summary>
        Task<PlannedAbsenceDetailViewModel> NavigateToPlannedAbsenceDetailPage(IOwnerContext ownerContext, PlannedAbsenceEventViewModel plannedAbsenceEventViewModel, IListProperty<IEventViewModel> calendarEvents);

        Task<CreateAbsenceRequestViewModel> NavigateToCreateAbsenceRequestPage(IOwnerContext ownerContext, AbsenceRequestDefaultValues defaultValues, Action<IEnumerable<CalendarEventOperation>> performedOperations);

        Task<AbsenceRequestDetailViewModel> NavigateToAbsenceRequestDetailPageAsync(IOwnerContext ownerContext, AbsenceRequestEventViewModel absenceRequestEventViewModel, Action<IEnumerable<CalendarEventOperation>> performedOperations);
    }
}
