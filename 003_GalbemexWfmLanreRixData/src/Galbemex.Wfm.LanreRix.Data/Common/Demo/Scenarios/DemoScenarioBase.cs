/*
 * Builds the calendar EventEntity objects that demo scenarios are made from: planned shifts,
 * callouts, callout requests, absences, absence and extra requests, tasks and holidays. Subclasses
 * implement CreateScenario and combine these helpers. A child event is tied to a shift by passing
 * the shift back in as a parent, which is stored as an EventRelation holding only its Key and
 * Kind. The three helpers that take fromHour and toHour add whole hours to the date and move an
 * end that is not after the start to the next day. Most helpers key events with a new Guid, so
 * keys change on every run.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Common.Entities.V2;
using Galbemex.Wfm.LanreRix.Data.Resources.Absence.Entities;
using Galbemex.Wfm.LanreRix.Data.Resources.Calendar.Constants;

namespace Galbemex.Wfm.LanreRix.Data.Common.Demo.Scenarios;

internal abstract class DemoScenarioBase : IDemoScenario
{
    /// <summary>
    /// The overrides in these scenarios use yield, so entities are created only as the result is
    /// enumerated, and created again with new Guid keys on each re-enumeration.
    /// </summary>
    public abstract IEnumerable<EventEntity> CreateScenario(DateTime dateTime);

    /// <summary>
    /// All day, evening, night and on-call helpers route through here; the callout and
    /// absence-self-service flags are always set to true.
    /// </summary>
    protected EventEntity CreatePlannedShiftEvent(Department department, DateTime date, int fromHour, int toHour,
        string title, string group, string employmentCategory)
    {
        var from = date.AddHours(fromHour);
        var to = date.AddHours(toHour);
        // Hours are offsets from the date, so an end at or before the start is an overnight shift:
        // 22 to 8 gives date+22h and date+8h, and the end moves to 08:00 the next day. Equal hours
        // give a 24-hour shift.
        if (to <= from)
        {
            to = to.AddDays(1);
        }

        // The key comes from the date's default string form and the two hours, so it repeats
        // across runs, and shifts with the same date and hours share a key whatever their
        // department or title.
        return new EventEntity
        {
            Key = $"{date}-{fromHour}-{toHour}",
            Kind = "calendar#event#shift",
            Start = new EventDateTime
            {
                DateTime = from
            },
            End = new EventDateTime
            {
                DateTime = to
            },
            Title = title,
            Location = department.Name,
            ExtendedProperties = new Dictionary<string, object>
            {
                { "Stillingskategori", employmentCategory },
                { "groupName", group },
                { "isCalloutAvailable", true },
                { "isAbsenceSelfServiceAvailable", true },
                { "departmentCode", department.Code }
            }
        };
    }

    /// <summary>
    /// Uses the same hour offsets and overnight rule as planned shifts, with a new Guid key and
    /// empty ExtendedProperties.
    /// </summary>
    protected EventEntity CreateCalloutEvent(Department department, DateTime date, int fromHour, int toHour,
        EventEntity? parent = null)
    {
        var from = date.AddHours(fromHour);
        var to = date.AddHours(toHour);
        if (to <= from)
        {
            to = to.AddDays(1);
        }

        return new EventEntity
        {
            Key = Guid.NewGuid().ToString(),
            Kind = "calendar#event#callout",
            Start = new EventDateTime
            {
                DateTime = from
            },
            End = new EventDateTime
            {
                DateTime = to
            },
            Title = "Utrykning",
            Location = department.Name,
            Parent = parent is null ? null : new EventRelation { Key = parent.Key, Kind = parent.Kind },
            ExtendedProperties = new Dictionary<string, object>(),
        };
    }

    /// <summary>
    /// Mirrors CreateCalloutEvent and differs only in Kind and Title; times, wrap and parent
    /// linking work the same way.
    /// </summary>
    protected EventEntity CreateCalloutRequestEvent(Department department, DateTime date, int fromHour, int toHour,
        EventEntity? parent = null)
    {
        var from = date.AddHours(fromHour);
        var to = date.AddHours(toHour);
        if (to <= from)
        {
            to = to.AddDays(1);
        }

        return new EventEntity
        {
            Key = Guid.NewGuid().ToString(),
            Kind = "calendar#event#calloutrequest",
            Start = new EventDateTime
            {
                DateTime = from
            },
            End = new EventDateTime
            {
                DateTime = to
            },
            Title = "Forespørsel om utrykning",
            Location = department.Name,
            Parent = parent is null ? null : new EventRelation { Key = parent.Key, Kind = parent.Kind },
            ExtendedProperties = new Dictionary<string, object>(),
        };
    }

    /// <summary>
    /// Start and end are used as given, with no overnight adjustment; absenceCode.AbsenceGroup must
    /// be non-null because its Name and Type are read.
    /// </summary>
    protected EventEntity CreateApprovedAbsenceRequest(Department department, AbsenceCodeEntity absenceCode,
        EventDateTime start, EventDateTime end, EventEntity? shift = null)
    {
        return new EventEntity
        {
            Key = Guid.NewGuid().ToString(),
            Kind = "calendar#event#absencerequest",
            Start = start,
            End = end,
            Location = department.Name,
            Title = absenceCode.Name,
            ExtendedProperties = new Dictionary<string, object>
            {
                { "absenceCode", absenceCode.Code },
                { "absenceCodeName", absenceCode.Name },
                { "absenceGroup", absenceCode.AbsenceGroup.Name },
                { "absenceGroupType", absenceCode.AbsenceGroup.Type },
                { "selfServiceStatus", "approved" }
            },
            Parent = shift is null ? null : new EventRelation { Key = shift.Key, Kind = shift.Kind },
        };
    }

    /// <summary>
    /// The key is derived from the kind and the string forms of start and end, so equal times give
    /// equal keys. The status is "unprocessed", and a non-empty shiftKey becomes a parent link
    /// whose Kind is always the shift kind.
    /// </summary>
    protected EventEntity CreateAbsenceRequest(Department department, AbsenceCodeEntity absenceCode,
        EventDateTime start, EventDateTime end, string? shiftKey = null)
    {
        return new EventEntity
        {
            Key = $"{"calendar#event#absencerequest"}-{start}-{end}",
            Kind = "calendar#event#absencerequest",
            Start = start,
            End = end,
            Location = department.Name,
            Title = "Avspasering",
            Parent = string.IsNullOrEmpty(shiftKey)
                ? null
                : new EventRelation { Key = shiftKey, Kind = "calendar#event#shift" },
            ExtendedProperties = new Dictionary<string, object>
            {
                { "absenceCode", absenceCode.Code },
                { "absenceCodeName", absenceCode.Name },
                { "absenceGroup", absenceCode.AbsenceGroup.Name },
                { "absenceGroupType", absenceCode.AbsenceGroup.Type },
                { "selfServiceStatus", "unprocessed" }
            }
        };
    }

    /// <summary>
    /// Keyed by kind plus the start DateTime, so two extra requests starting at the same moment
    /// share a key; the processing fields start as empty strings.
    /// </summary>
    protected EventEntity CreateExtraRequest(Department department, EventDateTime start, EventDateTime end,
        string? shiftKey = null)
    {
        return new EventEntity
        {
            Key = $"{CalendarEventKind._ExtraRequest}|{start.DateTime}",
            Kind = CalendarEventKind._ExtraRequest,
            Start = start,
            End = end,
            Location = department.Name,
            Title = "Vikar",
            Parent = null,
            ExtendedProperties = new Dictionary<string, object>
            {
                { "selfServiceProcessorComment", string.Empty },
                { "selfServiceProcessedBy", string.Empty },
                { "selfServiceLastProcessed", string.Empty },
                { "selfServiceComment", "Jobbet ekstra denne dagen" },
                { "selfServiceStatus", "unprocessed" }
            }
        };
    }

    /// <summary>
    /// Yields two tasks under the parent, covering its first two and its last two hours: an
    /// 08:00–16:00 shift gives 08:00–10:00 and 14:00–16:00. If the parent's Start or End has no
    /// DateTime, the computed time stays null.
    /// </summary>
    protected IEnumerable<EventEntity> CreateTasks(EventEntity parent)
    {
        yield return new EventEntity
        {
            Key = Guid.NewGuid().ToString(),
            Kind = "calendar#event#task",
            Start = parent.Start,
            End = new EventDateTime
            {
                DateTime = parent.Start.DateTime?.AddHours(2)
            },
            Parent = new EventRelation { Key = parent.Key, Kind = parent.Kind },
            Title = "Oppgave1",
            Location = parent.Location
        };

        yield return new EventEntity
        {
            Key = Guid.NewGuid().ToString(),
            Kind = "calendar#event#task",
            Start = new EventDateTime
            {
                DateTime = parent.End.DateTime?.AddHours(-2)
            },
            End = parent.End,
            Parent = new EventRelation { Key = parent.Key, Kind = parent.Kind },
            Title = "Oppgave1",
            Location = parent.Location
        };
    }

    /// <summary>
    /// Keeps only the calendar dates and stores their whole-day difference as a long: from the 3rd
    /// to the 5th gives 2, and the same date gives 0.
    /// </summary>
    protected EventEntity CreateFullDayAbsence(Department department, AbsenceCodeEntity absenceCode,
        DateTime from, DateTime to, EventEntity? parent = null)
    {
        return new EventEntity
        {
            Key = Guid.NewGuid().ToString(),
            Kind = "calendar#event#absence",
            Start = new EventDateTime
            {
                Date = from.Date
            },
            End = new EventDateTime
            {
                Date = to.Date
            },
            Title = absenceCode.Name,
            Location = department.Name,
            Parent = parent is null ? null : new EventRelation { Key = parent.Key, Kind = parent.Kind },
            ExtendedProperties = new Dictionary<string, object>
            {
                { "absenceCode", absenceCode.Code },
                { "absenceGroup", absenceCode.AbsenceGroup.Name },
                { "absenceGroupType", absenceCode.AbsenceGroup.Type },
                { "absenceCalendarDays", (long)(to.Date - from.Date).Days }
            }
        };
    }

    /// <summary>
    /// Creates a holiday with no parent, location or extended properties, using start and end
    /// exactly as given.
    /// </summary>
    protected EventEntity CreateHoliday(DateTime start, DateTime end)
    {
        return new EventEntity
        {
            Key = Guid.NewGuid().ToString(),
            Kind = "calendar#event#holiday",
            Start = new EventDateTime
            {
                DateTime = start
            },
            End = new EventDateTime
            {
                DateTime = end
            },
            Title = "Helligdag"
        };
    }

    /// <summary>
    /// Keeps full times, unlike CreateFullDayAbsence, and marks the entity with
    /// absenceIsHourAbsence instead of a day count; the end is used exactly as passed.
    /// </summary>
    protected EventEntity CreateHourAbsence(Department department, AbsenceCodeEntity absenceCode,
        DateTime start, DateTime end, EventEntity? parent = null)
    {
        return new EventEntity
        {
            Key = Guid.NewGuid().ToString(),
            Kind = "calendar#event#absence",
            Start = new EventDateTime
            {
                DateTime = start
            },
            End = new EventDateTime
            {
                DateTime = end
            },
            Parent = parent is null ? null : new EventRelation { Key = parent.Key, Kind = parent.Kind },
            Title = absenceCode.Name,
            Location = department.Name,
            ExtendedProperties = new Dictionary<string, object>
            {
                { "absenceCode", absenceCode.Code },
                { "absenceGroup", absenceCode.AbsenceGroup.Name },
                { "absenceGroupType", absenceCode.AbsenceGroup.Type },
                { "absenceIsHourAbsence", true }
            }
        };
    }

    /// <summary>
    /// Defaults to 08:00–16:00. The shift helpers differ only in their default hours and title, and
    /// group and category are fixed.
    /// </summary>
    protected EventEntity CreateDayShift(Department department, DateTime dateTime)
    {
        return CreateDayShift(department, dateTime, 8, 16);
    }

    protected EventEntity CreateDayShift(Department department, DateTime dateTime, int start, int end)
    {
        return CreatePlannedShiftEvent(department, dateTime, start, end, "D", "Rød", "Sykepleier");
    }

    protected EventEntity CreateEveningShift(Department department, DateTime dateTime)
    {
        return CreateEveningShift(department, dateTime, 16, 22);
    }

    protected EventEntity CreateEveningShift(Department department, DateTime dateTime, int start, int end)
    {
        return CreatePlannedShiftEvent(department, dateTime, start, end, "A", "Rød", "Sykepleier");
    }

    /// <summary>
    /// The default 22 to 8 is wrapped so that the shift ends at 08:00 the next day.
    /// </summary>
    protected EventEntity CreateNightShift(Department department, DateTime dateTime)
    {
        return CreateNightShift(department, dateTime, 22, 8);
    }

    protected EventEntity CreateNightShift(Department department, DateTime dateTime, int start, int end)
    {
        return CreatePlannedShiftEvent(department, dateTime, start, end, "N", "Rød", "Sykepleier");
    }

    /// <summary>
    /// Same overnight default as the night shift; only the title differs.
    /// </summary>
    protected EventEntity CreateOncallShift(Department department, DateTime dateTime)
    {
        return CreateOncallShift(department, dateTime, 22, 8);
    }

    protected EventEntity CreateOncallShift(Department department, DateTime dateTime, int start, int end)
    {
        return CreatePlannedShiftEvent(department, dateTime, start, end, "HJ", "Rød", "Sykepleier");
    }
}
