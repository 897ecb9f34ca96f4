/*
 * Maps request entities to ExtraRequestModel wrappers with a lazy Select, one model per entity in
 * input order; a null entity throws when it is reached during enumeration.
 */
using Galbemex.Wfm.LanreRix.Data.Resources.Extra.Entities;
using Galbemex.Wfm.LanreRix.Logic.Extra.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Extra.Factories;

#pragma warning disable CS1591
public sealed class ExtraRequestModelFactory : IModelFactory<ExtraRequestEntity, ExtraRequestModel>
{
    public IEnumerable<ExtraRequestModel> CreateModels(IEnumerable<ExtraRequestEntity> entities)
    {
        return entities.Select(entity => new ExtraRequestModel(entity));
    }
}
#pragma warning restore CS1591
