/*
 * Maps department entities to ExtraDepartmentModel wrappers with a lazy Select; models are built,
 * and an unknown project visibility throws, only when the result is enumerated.
 */
using Galbemex.Wfm.LanreRix.Data.Resources.Extra.Entities;
using Galbemex.Wfm.LanreRix.Logic.Extra.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Extra.Factories;

#pragma warning disable CS1591
public sealed class ExtraDepartmentModelFactory : IModelFactory<ExtraDepartmentEntity, ExtraDepartmentModel>
{
    public IEnumerable<ExtraDepartmentModel> CreateModels(IEnumerable<ExtraDepartmentEntity> entities)
    {
        return entities.Select(entity => new ExtraDepartmentModel(entity));
    }
}
#pragma warning restore CS1591
