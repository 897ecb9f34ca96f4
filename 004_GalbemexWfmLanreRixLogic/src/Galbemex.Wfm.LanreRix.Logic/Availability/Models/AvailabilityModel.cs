/*
 * Read-side view of one availability entity: Date and IsContacted read through to the wrapped
 * entity, while day type, status and comment are parsed once in the constructor from the entity's
 * strings. Day type parsing is strict and throws on unknown text, whereas status parsing falls
 * back to Undecided.
 */
using Galbemex.Wfm.LanreRix.Data.Resources.Availability.Entities.V1;
using Galbemex.Wfm.LanreRix.Logic.Availability.Enums;

namespace Galbemex.Wfm.LanreRix.Logic.Availability.Models;

public sealed class AvailabilityModel
{
    private readonly AvailabilityEntity _Entity;

    public AvailabilityModel(AvailabilityEntity entity)
    {
        _Entity = entity ?? throw new ArgumentNullException(nameof(entity));
        DayType = GetDayType(entity.Type);
        Status = GetStatus(entity.Status);
        // Takes the first category with a non-empty comment, so comments [null, "", "late"] give
        // "late"; a null PerCategory or no such category gives null.
        Comment = entity.PerCategory?.FirstOrDefault(categoryEntity => !string.IsNullOrEmpty(categoryEntity.Comment))?.Comment;
    }

    public DateTime Date => _Entity.Date;
    /// <summary>
    /// Unlike the other values this one has a setter, so callers can overwrite the parsed day type.
    /// </summary>
    public AvailabilityDayType DayType { get; set; }
    public AvailabilityStatus Status { get; }
    public string Comment { get; }

    public bool IsContacted => _Entity.IsContacted;

    private AvailabilityDayType GetDayType(string dayType)
    {
        // Null or empty text maps to NotInUse, the same result as the literal "notInUse".
        if (string.IsNullOrEmpty(dayType)) return AvailabilityDayType.NotInUse;
        // Matching ignores case, so "Day", "day" and "DAY" all map to Day.
        if (dayType.Equals("day", StringComparison.InvariantCultureIgnoreCase)) return AvailabilityDayType.Day;
        if (dayType.Equals("evening", StringComparison.InvariantCultureIgnoreCase)) return AvailabilityDayType.Evening;
        if (dayType.Equals("night", StringComparison.InvariantCultureIgnoreCase)) return AvailabilityDayType.Night;
        if (dayType.Equals("admin", StringComparison.InvariantCultureIgnoreCase)) return AvailabilityDayType.Admin;
        if (dayType.Equals("oncall", StringComparison.InvariantCultureIgnoreCase)) return AvailabilityDayType.Oncall;
        if (dayType.Equals("home", StringComparison.InvariantCultureIgnoreCase)) return AvailabilityDayType.Home;
        if (dayType.Equals("notInUse", StringComparison.InvariantCultureIgnoreCase)) return AvailabilityDayType.NotInUse;
        // Any other text, for example "weekend", makes the constructor throw.
        throw new NotImplementedException($"The day type {dayType} is not implemented.");
    }

    private AvailabilityStatus GetStatus(string status)
    {
        // Null, empty and unrecognised text such as "None" all end as Undecided.
        if (string.IsNullOrEmpty(status)) return AvailabilityStatus.Undecided;
        if (status.Equals("Available", StringComparison.InvariantCultureIgnoreCase)) return AvailabilityStatus.Available;
        if (status.Equals("Unavailable", StringComparison.InvariantCultureIgnoreCase)) return AvailabilityStatus.Unavailable;
        return AvailabilityStatus.Undecided;
    }
}
