/*
 * Reads V1 calendar events, either all between a start and end date or one by key. Both calls take
 * the event kinds as a CalendarEventTypes flag combination.
 */
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Entities.V1;
using Galbemex.Wfm.LanreRix.Data.Resources.Calendar.Enums;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Calendar.DataServices.V1;

public interface ICalendarDataService
{
    Task<Result<IEnumerable<EventEntity>?>> GetEventsAsync(DateTime start, DateTime end, CalendarEventTypes eventTypes, CancellationToken cancellationToken);

    Task<Result<EventEntity?>> GetEventByKeyAsync(string key,
        CalendarEventTypes eventTypes, CancellationToken cancellationToken);
}
