/*
 * Maps shift category entities to ExtraShiftCategoryModel wrappers with a lazy Select; enumerating
 * the result twice creates two separate sets of model objects over the same entities.
 */
using Galbemex.Wfm.LanreRix.Data.Resources.Extra.Entities;
using Galbemex.Wfm.LanreRix.Logic.Extra.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Extra.Factories;

#pragma warning disable CS1591
public sealed class ExtraShiftCategoryModelFactory : IModelFactory<ExtraShiftCategoryEntity, ExtraShiftCategoryModel>
{
    public IEnumerable<ExtraShiftCategoryModel> CreateModels(IEnumerable<ExtraShiftCategoryEntity> entities)
    {
        return entities.Select(entity => new ExtraShiftCategoryModel(entity));
    }
}

#pragma warning restore CS1591
