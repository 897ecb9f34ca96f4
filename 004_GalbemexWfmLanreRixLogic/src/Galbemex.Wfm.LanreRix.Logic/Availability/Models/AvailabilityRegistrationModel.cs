/*
 * Immutable input for registering availability on one date; AvailabilityServiceBase sends its day
 * type by enum name and its status as "None", "Available" or "Unavailable".
 */
using Galbemex.Wfm.LanreRix.Logic.Availability.Enums;

namespace Galbemex.Wfm.LanreRix.Logic.Availability.Models;

public sealed class AvailabilityRegistrationModel
{
    public AvailabilityRegistrationModel(DateTime date, AvailabilityDayType type, AvailabilityStatus status, string comment)
    {
        Date = date;
        DayType = type;
        Status = status;
        Comment = comment;
    }

    public DateTime Date { get; }
    public AvailabilityDayType DayType { get; }
    public AvailabilityStatus Status { get; }
    public string Comment { get; }
}
