/*
 * Declares the calendar's ways into other pages: opening an event of any kind, creating an absence
 * or extra request from default values, creating availability for a date, and the flex page. The
 * request pages take a callback that receives the calendar event operations they performed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.UI.Pages.Calendar.EventOperations;
using LanreRix.UI.Pages.Calendar.Models;
using LanreRix.UI.Pages.Common.Models;

namespace LanreRix.UI.Pages.Calendar.Services.Navigation
{
    public interface ICalendarNavigationService
    {
        /// <summary>
        /// The event can be of any kind; the calendar's event list and the callback travel along
        /// with it.
        /// </summary>
        Task NavigateAsync(IOwnerContext ownerContext, IEventViewModel eventViewModel, IListProperty<IEventViewModel> calendarEvents, Action<IEnumerable<CalendarEventOperation>> performedOperations);

        Task NavigateToCreateAbsenceRequestPageAsync(IOwnerContext ownerContext, AbsenceRequestDefaultValues defaultValues, Action<IEnumerable<CalendarEventOperation>> performedOperations);

        Task NavigateToCreateExtraRequestPage(IOwnerContext ownerContext, ExtraRequestDefaultValues defaultValues, Action<IEnumerable<CalendarEventOperation>> performedOperations);

        Task NavigateToCreateAvailabilityPage(IOwnerContext ownerContext, DateTime date, Availability.ViewModels.AvailabilityDayTypeViewModel? dayType = null);

        Task NavigateToFlexPageAsync();
    }
}
