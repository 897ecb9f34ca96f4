/*
 * Serves calendar events built from demo data. GetEventsAsync takes one scenario per day, starting
 * a week before the range, and keeps the events that end after the range start. It then adds
 * Christmas holidays built here, sorts by start and filters by the requested flags. The filter
 * regroups events by kind, so the list is ordered by kind first and by start only within each
 * kind.
 */
using Galbemex.Wfm.LanreRix.Data.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Demo;
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Common.Entities.V2;
using Galbemex.Wfm.LanreRix.Data.Common.ExtensionMethods;
using Galbemex.Wfm.LanreRix.Data.Resources.Calendar.DataServices.V2;
using Galbemex.Wfm.LanreRix.Data.Resources.Calendar.Enums;
using LanguageExt.Common;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Calendar.DataServices.Demo;

public sealed class CalendarDataService : ICalendarDataService
{
    /// <summary>
    /// Source of the per-day scenarios; the constructor rejects null, so it is always set.
    /// </summary>
    readonly IDemoDataService _DemoDataService;

    public CalendarDataService(IDemoDataService demoDataService)
    {
        _DemoDataService = demoDataService ?? throw new ArgumentNullException(nameof(demoDataService));
    }

    public Task<Result<IEnumerable<EventEntity>>> GetEventsAsync(DateTime start, DateTime end, CalendarEventTypes eventTypes, CancellationToken cancellationToken)
    {
        var items = new List<EventEntity>();

        // The events that overlap the period, as the server returns them: a scenario of the week before may last into it.
        for (DateTime date = start.Date.AddDays(-7); date <= end; date = date.AddDays(1)) 
        {
            // The scenario is picked by day of month, so the 3rd of any two months draws on the
            // same Calendar entry, each placed on its own date.
            var scenarioItems = _DemoDataService.Calendar[date.Day].CreateScenario(date);
            // An all-day end Date is inclusive, so one day is added to get an exclusive end. With
            // start at midnight on the 10th, an event dated the 10th ends on the 11th and is kept,
            // while one dated the 9th is dropped. An end with neither value compares false and is
            // dropped.
            items.AddRange(scenarioItems.Where(p => (p.End.DateTime ?? p.End.Date?.AddDays(1)) > start));
        }

        items.AddRange(CreateHolidayEvents(start, end));

        // When both kinds are requested, a shift on the 5th still comes before a holiday on the
        // 1st, because the filter appends kind by kind.
        return FilterEventsByType(
                items.OrderBy(p => p.Start.DateTime ?? p.Start.Date),
                eventTypes)
            .AsEnumerable()
            .ToTaskResult();
    }

    public Task<Result<EventEntity>> GetEventByKeyAsync(string key, CalendarEventTypes eventTypes, CancellationToken cancellationToken)
    {
        // Yields a null entity for any key and flags.
        return ((EventEntity)null).ToTaskResult();
    }

    List<EventEntity> FilterEventsByType(IEnumerable<EventEntity> entities, CalendarEventTypes eventTypes)
    {
        var result = new List<EventEntity>();
        // Materialized once because it is scanned once per selected flag, up to nine times.
        List<EventEntity> list = entities.ToList();
        if (EventTypesIncludesSpecificType(eventTypes, CalendarEventTypes.PlannedShifts))
            result.AddRange(list.Where(p => p.Kind == Constants.CalendarEventKind.PlannedShift));
        if (EventTypesIncludesSpecificType(eventTypes, CalendarEventTypes.SubShiftCodes))
            result.AddRange(list.Where(p => p.Kind == Constants.CalendarEventKind.SubShift));
        if (EventTypesIncludesSpecificType(eventTypes, CalendarEventTypes.PlannedAbsences))
            result.AddRange(list.Where(p => p.Kind == Constants.CalendarEventKind.PlannedAbsence));
        if (EventTypesIncludesSpecificType(eventTypes, CalendarEventTypes.TaskAssignments))
            result.AddRange(list.Where(p => p.Kind == Constants.CalendarEventKind.TaskAssignment));
        if (EventTypesIncludesSpecificType(eventTypes, CalendarEventTypes.PlannedCallouts))
            result.AddRange(list.Where(p => p.Kind == Constants.CalendarEventKind.Callout));
        if (EventTypesIncludesSpecificType(eventTypes, CalendarEventTypes.Holidays))
            result.AddRange(list.Where(p => p.Kind == Constants.CalendarEventKind.Holiday));
        if (EventTypesIncludesSpecificType(eventTypes, CalendarEventTypes.CallOutSelfServices))
            result.AddRange(list.Where(p => p.Kind == "calendar#event#calloutrequest"));
        if (EventTypesIncludesSpecificType(eventTypes, CalendarEventTypes.AbsenceRequest))
            result.AddRange(list.Where(p => p.Kind == "calendar#event#absencerequest"));
        if (EventTypesIncludesSpecificType(eventTypes, CalendarEventTypes.ExtraRequest))
            result.AddRange(list.Where(p => p.Kind == Constants.CalendarEventKind._ExtraRequest));
        return result;
    }

    bool EventTypesIncludesSpecificType(CalendarEventTypes availableTypes, CalendarEventTypes typeToBeIncluded)
    {
        // True when any bit of the requested flag is set, so a combined flag matches on any
        // overlap and a zero selection matches nothing.
        return (availableTypes & typeToBeIncluded) != 0;
    }

    IList<EventEntity> CreateHolidayEvents(DateTime start, DateTime end)
    {
        var result = new List<EventEntity>();
        // Only the year of start is used, so a range crossing into a new year gets none of the
        // later year's holidays. Each check includes start and excludes end.
        var christmasDayOne = new DateTime(start.Year, 12, 25);
        if (start <= christmasDayOne && christmasDayOne < end)
        {
            result.Add(CreateFullDayHolliday(christmasDayOne, "1.juledag", true));
        }

        var christmasDayTwo = new DateTime(start.Year, 12, 26);
        if (start <= christmasDayTwo && christmasDayTwo < end)
        {
            result.Add(CreateFullDayHolliday(christmasDayTwo, "2.juledag", false));
        }

        // Christmas Eve starts at noon, so a range beginning at 13:00 that day leaves it out,
        // although the event runs until midnight.
        var christmasEveve = new DateTime(start.Year, 12, 24, 12, 0, 0);
        if (start <= christmasEveve && christmasEveve < end)
        {
            result.Add(CreateHalfDayHolliday(christmasEveve, christmasEveve.Date.AddDays(1), "Juleaften"));
        }

        return result;
    }

    /// <summary>
    /// Timed holiday. ExtendedProperties is never null and holds isRedDay only when the flag is
    /// true.
    /// </summary>
    EventEntity CreateHalfDayHolliday(DateTime from, DateTime to, string description, bool isRedDay = false)
    {
        return new EventEntity
        {
            Key = Guid.NewGuid().ToString(),
            Kind = Constants.CalendarEventKind.Holiday,
            Start = new EventDateTime
            {
                DateTime = from
            },
            End = new EventDateTime
            {
                DateTime = to
            },
            Title = description,
            ExtendedProperties = isRedDay ? new Dictionary<string, object> { { "isRedDay", true } } : new Dictionary<string, object>()
        };
    }

    /// <summary>
    /// Start and End share one Date, which the plus-one-day end rule in GetEventsAsync reads as one
    /// whole day.
    /// </summary>
    EventEntity CreateFullDayHolliday(DateTime date, string description, bool isRedDay = false)
    {
        return new EventEntity
        {
            Key = Guid.NewGuid().ToString(),
            Kind = Constants.CalendarEventKind.Holiday,
            Start = new EventDateTime
            {
                Date = date
            },
            End = new EventDateTime
            {
                Date = date
            },
            Title = description,
            ExtendedProperties = isRedDay ? new Dictionary<string, object> { { "isRedDay", true } } : new Dictionary<string, object>()
        };
    }
}
