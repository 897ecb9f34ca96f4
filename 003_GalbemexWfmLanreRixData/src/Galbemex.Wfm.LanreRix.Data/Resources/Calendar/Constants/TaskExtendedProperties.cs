/*
 * Names the string keys for task extended properties: description, task comment, patient
 * appointments, and the executing department's code and name.
 */
namespace Galbemex.Wfm.LanreRix.Data.Resources.Calendar.Constants;

public static class TaskExtendedProperties
{
    public const string Description = "description";
    public const string TaskComment = "taskComment";
    public const string PatientAppointments = "patientAppointments";
    public const string TaskExecutingDepartmentCode = "taskExecutingDepartmentCode";
    public const string TaskExecutingDepartmentName = "taskExecutingDepartmentName";
}
