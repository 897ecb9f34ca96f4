/*
 * Kinds of day or shift an availability entry can refer to.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Availability.Enums;

public enum AvailabilityDayType
{
    NotInUse,
    Day,
    Evening,
    Night,
    Oncall,
    Home,
    Admin
}
