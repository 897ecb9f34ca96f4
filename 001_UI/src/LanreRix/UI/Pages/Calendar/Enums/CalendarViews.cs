/*
 * Two calendar view choices; without explicit values, DayView is 0 and ListView 1.
 */
namespace LanreRix.UI.Pages.Calendar.Enums;

public enum CalendarViews
{
    DayView,
    ListView
}
