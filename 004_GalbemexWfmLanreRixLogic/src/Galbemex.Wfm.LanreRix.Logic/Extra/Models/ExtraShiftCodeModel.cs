/*
 * Read-only wrapper over a shift code entity whose properties read the entity on each access.
 */
using Galbemex.Wfm.LanreRix.Data.Resources.Extra.Entities;

namespace Galbemex.Wfm.LanreRix.Logic.Extra.Models;

#pragma warning disable CS1591
public sealed class ExtraShiftCodeModel
{
    private readonly ExtraShiftCodeEntity _Entity;

    public ExtraShiftCodeModel(ExtraShiftCodeEntity entity)
    {
        _Entity = entity ?? throw new ArgumentNullException(nameof(entity));
    }

    public string Key => _Entity.Key;
    public string Code => _Entity.Code;
    public string CategoryKey => _Entity.CategoryKey;
    public string Description => _Entity.Description;
    public DateTime FromTime => _Entity.FromTime;
    public DateTime ToTime => _Entity.ToTime;
    public double Factor => _Entity.Factor;
    public double? PauseHours => _Entity.PauseHours;
    /// <summary>
    /// Returns the entity's own dictionary instance, so changes made through it show up on the
    /// entity.
    /// </summary>
    public Dictionary<string, double?> WorkingHoursPerDay => _Entity.WorkingHoursPerDay;
    /// <summary>
    /// A null list on the entity becomes an empty sequence, so callers can enumerate without a null
    /// check.
    /// </summary>
    public IEnumerable<DayOfWeek> ExcludedWeekDays => _Entity.ExcludedWeekDays ?? Array.Empty<DayOfWeek>();
    public bool AllowUseOnHoliday => _Entity.AllowUseOnHoliday;
}
#pragma warning restore CS1591
