/*
 * Three workbook views: working shifts by day or list, off-duty employees.
 */
namespace LanreRix.UI.Pages.Workbook.Enums
{
    public enum WorkbookViews
    {
        IsWorkingShiftsDayView,
        IsWorkingShiftsListView,
        OffDutyEmployeesView
    }
}
