/*
 * Calendar contract: events and planned shifts in a date range, single absence and extra requests
 * by key, and whether the calendar is available. Every call is asynchronous and takes a
 * cancellation token.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;

namespace Galbemex.Wfm.LanreRix.Logic.Calendar
{
    public interface ICalendarService
    {
        Task<IEnumerable<EventModelBase>> GetEventsAsync(DateTime start, DateTime end, CancellationToken cancellationToken);

        Task<AbsenceRequestEventModel> GetAbsenceRequestByKeyAsync(string key, CancellationToken cancellationToken);

        Task<IEnumerable<PlannedShiftEventModelBase>> GetPlannedShiftsAsync(DateTime fromDate, DateTime toDate, CancellationToken cancellationToken);

        Task<bool> IsCalendarAvailable(CancellationToken cancellationToken);

        Task<ExtraRequestEventModel> GetExtraRequestByKeyAsync(string key, CancellationToken cancellationToken);
    }
}
