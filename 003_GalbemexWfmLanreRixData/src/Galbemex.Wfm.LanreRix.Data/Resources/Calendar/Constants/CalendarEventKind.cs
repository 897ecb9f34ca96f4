/*
 * Holds the strings that tag calendar events by kind. Each one is the calendar#event# prefix
 * followed by a lowercase type name.
 */
namespace Galbemex.Wfm.LanreRix.Data.Resources.Calendar.Constants;

public static class CalendarEventKind
{
    public const string PlannedShift = "calendar#event#shift";
    public const string AvailableShift = "calendar#event#availableshift";
    public const string PlannedAbsence = "calendar#event#absence";
    public const string Holiday = "calendar#event#holiday";
    public const string TaskAssignment = "calendar#event#task";
    public const string SubShift = "calendar#event#subshift";
    public const string AbsenceRequest = "calendar#event#absencerequest";
    public const string CalloutRequest = "calendar#event#calloutrequest";
    public const string Callout = "calendar#event#callout";
    /// <summary>
    /// Unlike the others, this is a static field rather than a const. Its value is read at run
    /// time, so it cannot be used as a switch case label or an attribute argument.
    /// </summary>
    public static string _ExtraRequest = "calendar#event#extrarequest";
}
