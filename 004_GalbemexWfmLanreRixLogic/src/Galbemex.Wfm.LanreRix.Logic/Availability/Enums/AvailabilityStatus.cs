/*
 * Answer on an availability entry: undecided, available or unavailable.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Availability.Enums;

public enum AvailabilityStatus
{
    Undecided,
    Available,
    Unavailable
}
