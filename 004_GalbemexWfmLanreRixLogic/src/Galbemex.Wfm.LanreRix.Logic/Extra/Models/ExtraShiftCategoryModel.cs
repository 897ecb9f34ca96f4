/*
 * Read-only wrapper over a shift category entity, exposing its key, name, Factor and AllowOverlap
 * by reading the entity on each access; a null entity is rejected at construction.
 */
using Galbemex.Wfm.LanreRix.Data.Resources.Extra.Entities;

namespace Galbemex.Wfm.LanreRix.Logic.Extra.Models;

#pragma warning disable CS1591
public sealed class ExtraShiftCategoryModel
{
    private readonly ExtraShiftCategoryEntity _Entity;

    public ExtraShiftCategoryModel(ExtraShiftCategoryEntity entity)
    {
        _Entity = entity ?? throw new ArgumentNullException(nameof(entity));
    }

    public string Key => _Entity.Key;
    public string Name => _Entity.Name;
    public double Factor => _Entity.Factor;
    public bool AllowOverlap => _Entity.AllowOverlap;
}
#pragma warning restore CS1591
