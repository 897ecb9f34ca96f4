/*
 * Distinguishes working shift view cells from column cells in the workbook.
 */
namespace LanreRix.UI.Pages.Workbook.Enums
{
    public enum WorkingShiftViewCellType
    {
        WorkingShift,
        Column
    }
}
