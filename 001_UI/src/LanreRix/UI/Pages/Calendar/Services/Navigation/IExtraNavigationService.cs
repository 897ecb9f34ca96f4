/*
 * Declares navigation to the page that creates an extra request and to an existing extra request's
 * details. Each page gets a callback that receives the calendar event operations it performed.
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
    public interface IExtraNavigationService
    {
        /// <summary>
        /// The default values can carry the department and a preselected date.
        /// </summary>
        Task NavigateToCreateExtraRequestPage(IOwnerContext ownerContext, ExtraRequestDefaultValues defaultValues, Action<IEnumerable<CalendarEventOperation>> performedOperations);

        Task NavigateToExtraRequestDetailPageAsync(IOwnerContext ownerContext, ExtraRequestEventViewModel extraRequestEvent, Action<IEnumerable<CalendarEventOperation>> performedOperations);
    }
}
