/*
 * Defines calendar event kinds as single-bit flags so that values combine by OR. The enum has no
 * zero member, and all eleven kinds together equal 2047.
 */
namespace Galbemex.Wfm.LanreRix.Data.Resources.Calendar.Enums;

[Flags]
public enum CalendarEventTypes
{
    PlannedShifts = 1 << 0,
    SubShiftCodes = 1 << 1,
    FreeActiveShifts = 1 << 2,
    PlannedAbsences = 1 << 3,
    TaskAssignments = 1 << 4,
    PlannedCallouts = 1 << 5,
    FlexIntervals = 1 << 6,
    Holidays = 1 << 7,
    CallOutSelfServices = 1 << 8,
    AbsenceRequest = 1 << 9,
    ExtraRequest = 1 << 10
}
