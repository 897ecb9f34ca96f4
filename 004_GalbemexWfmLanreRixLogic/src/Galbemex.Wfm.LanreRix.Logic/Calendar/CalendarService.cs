/*
 * Forwards each calendar call to the service that the factory picks at the time of the call, so
 * the service in use can differ from one call to the next. Every method asks the factory again.
 * When the factory returns null, meaning no calendar resource is available, lists come back empty,
 * key lookups return null and the availability check returns false; no exception is thrown.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;

namespace Galbemex.Wfm.LanreRix.Logic.Calendar
{
    internal sealed class CalendarService : IRestCalendarService
    {
        private readonly ICalendarServiceFactory _CalendarServiceFactory;

        public CalendarService(ICalendarServiceFactory calendarServiceFactory)
        {
            _CalendarServiceFactory = calendarServiceFactory ?? throw new ArgumentNullException(nameof(calendarServiceFactory));
        }

        public async Task<IEnumerable<EventModelBase>> GetEventsAsync(DateTime start, DateTime end, CancellationToken cancellationToken)
        {
            // Create runs on every call. In the factory this can mean a new set of resource
            // availability checks each time.
            var calendarService = await _CalendarServiceFactory.Create(cancellationToken);
            return calendarService is null ? Array.Empty<EventModelBase>() : await calendarService.GetEventsAsync(start, end, cancellationToken);
        }

        public async Task<AbsenceRequestEventModel> GetAbsenceRequestByKeyAsync(string key, CancellationToken cancellationToken)
        {
            var calendarService = await _CalendarServiceFactory.Create(cancellationToken);
            // A null result here can mean either that no service exists or that the chosen service
            // found nothing; the caller cannot tell the two apart.
            return calendarService is null ? null : await calendarService.GetAbsenceRequestByKeyAsync(key, cancellationToken);
        }

        public async Task<IEnumerable<PlannedShiftEventModelBase>> GetPlannedShiftsAsync(DateTime fromDate, DateTime toDate, CancellationToken cancellationToken)
        {
            var calendarService = await _CalendarServiceFactory.Create(cancellationToken);
            return calendarService is null ? Array.Empty<PlannedShiftEventModelBase>() : await calendarService.GetPlannedShiftsAsync(fromDate, toDate, cancellationToken);
        }

        public async Task<bool> IsCalendarAvailable(CancellationToken cancellationToken)
        {
            var calendarService = await _CalendarServiceFactory.Create(cancellationToken);
            // Short-circuit: when there is no service the delegate is never asked, and the result
            // is false.
            return calendarService is not null && await calendarService.IsCalendarAvailable(cancellationToken);
        }

        public async Task<ExtraRequestEventModel> GetExtraRequestByKeyAsync(string key, CancellationToken cancellationToken)
        {
            var calendarService = await _CalendarServiceFactory.Create(cancellationToken);
            return calendarService is null ? null : await calendarService.GetExtraRequestByKeyAsync(key, cancellationToken);
        }
    }
}
