/*
 * A shift code: its times, pause, factor, weekday exclusions and holiday rule.
 */
namespace Galbemex.Wfm.LanreRix.Data.Resources.Extra.Entities;

public sealed class ExtraShiftCodeEntity
{
    public String Key { get; set; }
    /// <summary>
    /// Matches an ExtraShiftCategoryEntity Key; in the demo data, code 77 points at category 66.
    /// </summary>
    public String CategoryKey { get; set; }
    public String Code { get; set; }
    public String Description { get; set; }
    public DateTime FromTime { get; set; }
    public DateTime ToTime { get; set; }
    public Double Factor { get; set; }
    public Double? PauseHours { get; set; }
    public Dictionary<String, Double?> WorkingHoursPerDay { get; set; }
    public IEnumerable<DayOfWeek> ExcludedWeekDays { get; set; }
    public Boolean AllowUseOnHoliday { get; set; }
}
