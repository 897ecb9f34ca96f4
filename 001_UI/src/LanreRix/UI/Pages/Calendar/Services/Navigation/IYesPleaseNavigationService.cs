/*
 * Declares navigation for an available shift: to the page that requests it and to the details of
 * such a request. Both take the shift's event view model and a callback for the calendar event
 * operations performed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.UI.Pages.Calendar.EventOperations;
using LanreRix.UI.Pages.Common.Models;

namespace LanreRix.UI.Pages.Calendar.Services.Navigation
{
    public interface IYesPleaseNavigationService
    {
        Task NavigateToCreateYesPleaseRequestPageAsync(IOwnerContext ownerContext, AvailableShiftEventViewModel availableShift, Action<IEnumerable<CalendarEventOperation>> performedOperations);

        Task NavigateToYesPleaseRequestDetailsPageAsync(IOwnerContext ownerContext, AvailableShiftEventViewModel availableShift, Action<IEnumerable<CalendarEventOperation>> performedOperations);
    }
}
