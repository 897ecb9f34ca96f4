/*
 * One extra-shift request as returned by the service, with linked keys, department, date, times,
 * pause and comment.
 */
namespace Galbemex.Wfm.LanreRix.Data.Resources.Extra.Entities;

public sealed class ExtraRequestEntity
{
    public String Key { get; set; }
    public String ShiftCodeKey { get; set; }
    public String OvertimeCodeKey { get; set; }
    public String ShiftCategoryKey { get; set; }
    public String ProjectKey { get; set; }
    public String DepartmentCode { get; set; }
    public DateTime Date { get; set; }
    public DateTime FromTime { get; set; }
    public DateTime ToTime { get; set; }
    public String Comment { get; set; }
    /// <summary>
    /// Pause bounds are nullable while FromTime and ToTime are not; create and edit send a pause
    /// start plus hours instead.
    /// </summary>
    public DateTime? PauseFromTime { get; set; }
    public DateTime? PauseToTime { get; set; }
    public Double CompandingHours { get; set; }
}
