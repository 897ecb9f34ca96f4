/*
 * Read-only wrapper over an overtime code entity; Key, Code and Name read the entity on each
 * access, and construction rejects a null entity.
 */
using Galbemex.Wfm.LanreRix.Data.Resources.Extra.Entities;

namespace Galbemex.Wfm.LanreRix.Logic.Extra.Models;

#pragma warning disable CS1591
public sealed class ExtraOvertimeCodeModel
{
    private readonly ExtraOvertimeCodeEntity _Entity;

    public ExtraOvertimeCodeModel(ExtraOvertimeCodeEntity entity)
    {
        _Entity = entity ?? throw new ArgumentNullException(nameof(entity));
    }

    public string Key => _Entity.Key;
    public string Code => _Entity.Code;
    public string Name => _Entity.Name;
}
#pragma warning restore CS1591
