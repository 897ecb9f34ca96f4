/*
 * Maps shift code entities to ExtraShiftCodeModel wrappers with a lazy Select, keeping input
 * order; an empty input yields an empty sequence, and a null entity throws when it is reached.
 */
using Galbemex.Wfm.LanreRix.Data.Resources.Extra.Entities;
using Galbemex.Wfm.LanreRix.Logic.Extra.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Extra.Factories;

#pragma warning disable CS1591
public sealed class ExtraShiftCodeModelFactory : IModelFactory<ExtraShiftCodeEntity, ExtraShiftCodeModel>
{
    public IEnumerable<ExtraShiftCodeModel> CreateModels(IEnumerable<ExtraShiftCodeEntity> entities)
    {
        return entities.Select(entity => new ExtraShiftCodeModel(entity));
    }
}
#pragma warning restore CS1591
