/*
 * Maps overtime code entities to ExtraOvertimeCodeModel wrappers with a lazy Select; each
 * enumeration builds new models, and a null entity throws ArgumentNullException at that point.
 */
using Galbemex.Wfm.LanreRix.Data.Resources.Extra.Entities;
using Galbemex.Wfm.LanreRix.Logic.Extra.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Extra.Factories;

#pragma warning disable CS1591
public sealed class ExtraOvertimeCodeModelFactory : IModelFactory<ExtraOvertimeCodeEntity, ExtraOvertimeCodeModel>
{
    public IEnumerable<ExtraOvertimeCodeModel> CreateModels(IEnumerable<ExtraOvertimeCodeEntity> entities)
    {
        return entities.Select(entity => new ExtraOvertimeCodeModel(entity));
    }
}
#pragma warning restore CS1591
