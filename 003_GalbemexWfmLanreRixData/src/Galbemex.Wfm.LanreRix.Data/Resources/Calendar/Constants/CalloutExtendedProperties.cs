/*
 * Names the string keys for callout extended properties: working hours and the parent shift's
 * combination-shift flag, department code, short name and name, and shift code. WorkingHours has
 * the same value as ShiftExtendedProperties.WorkingHours.
 */
namespace Galbemex.Wfm.LanreRix.Data.Resources.Calendar.Constants;

public static class CalloutExtendedProperties
{
    public const string WorkingHours = "workingHours";
    public const string ParentShiftIsCombinationShift = "parentShiftIsCombinationShift";
    public const string ParentShiftDepartmentCode = "parentShiftDepartmentCode";
    public const string ParentShiftDepartmentShortName = "parentShiftDepartmentShortName";
    public const string ParentShiftDepartmentName = "parentShiftDepartmentName";
    public const string ParentShiftShiftCode = "parentShiftShiftCode";
    /// <summary>
    /// The key to obtain an assigned reason code.
    /// </summary>
    public const string ReasonCodeKey = "overtimeCodeKey";
}
