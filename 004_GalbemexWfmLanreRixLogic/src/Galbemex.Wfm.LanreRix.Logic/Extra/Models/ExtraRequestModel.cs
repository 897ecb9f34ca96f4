/*
 * Read-only wrapper over a request entity whose properties read the entity on each access, so they
 * reflect any later change to that entity object.
 */
using Galbemex.Wfm.LanreRix.Data.Resources.Extra.Entities;

namespace Galbemex.Wfm.LanreRix.Logic.Extra.Models;

#pragma warning disable CS1591
public sealed class ExtraRequestModel
{
    private readonly ExtraRequestEntity _Entity;

    public ExtraRequestModel(ExtraRequestEntity entity)
    {
        _Entity = entity ?? throw new ArgumentNullException(nameof(entity));
    }

    public string Key => _Entity.Key;
    public string ShiftCodeKey => _Entity.ShiftCodeKey;
    /// <summary>
    /// Exposed under the name ReasonCodeKey, but the value is the entity's OvertimeCodeKey.
    /// </summary>
    public string ReasonCodeKey => _Entity.OvertimeCodeKey;
    public string ShiftCategoryKey => _Entity.ShiftCategoryKey;
    public string ProjectKey => _Entity.ProjectKey;
    public string DepartmentCode => _Entity.DepartmentCode;
    public DateTime Date => _Entity.Date;
    public DateTime FromTime => _Entity.FromTime;
    public DateTime ToTime => _Entity.ToTime;
    public string Comment => _Entity.Comment;
    /// <summary>
    /// Only the pause times are nullable here; FromTime and ToTime always carry a value.
    /// </summary>
    public DateTime? PauseFromTime => _Entity.PauseFromTime;
    public DateTime? PauseToTime => _Entity.PauseToTime;
    public double CompandingHours => _Entity.CompandingHours;
}
#pragma warning restore CS1591
