/*
 * Names the string keys for shift extended properties: department code, short name and name,
 * working hours, category, status code and description, group code and name, task comment and
 * comment. It also names flags for combination shift, calendar sync inclusion, jour shift, callout
 * and absence self-service availability, and free shift.
 */
namespace Galbemex.Wfm.LanreRix.Data.Resources.Calendar.Constants;

public static class ShiftExtendedProperties
{
    public const string DepartmentCode = "departmentCode";
    public const string WorkingHours = "workingHours";
    public const string IsCombinationShift = "isCombinationShift";
    public const string Category = "category";
    public const string IsIncludedInCalendarSync = "isIncludedInCalendarSync";
    public const string IsJourShift = "isJourShift";
    public const string StatusCode = "statusCode";
    public const string StatusCodeDescription = "statusCodeDescription";
    public const string DepartmentShortName = "departmentShortName";
    public const string DepartmentName = "departmentName";
    public const string TaskComment = "taskComment";
    public const string Comment = "comment";
    public const string GroupCode = "groupCode";
    public const string GroupName = "groupName";
    public const string IsCalloutAvailable = "isCalloutAvailable";
    public const string IsAbsenceSelfServiceAvailable = "isAbsenceSelfServiceAvailable";
    public const string IsFreeShift = "isFreeShift";
}
