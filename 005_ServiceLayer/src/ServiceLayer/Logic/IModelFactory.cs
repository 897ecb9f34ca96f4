/*
 * Maps entities to models; in/out variance allows use with derived entities or base models.
 */
using System.Collections.Generic;

namespace Galbemex.Wfm.LanreRix.ServiceLayer.Logic;
public interface IModelFactory<in TEntity, out TModel>
    where TEntity : class
    where TModel : class
{
    IEnumerable<TModel> CreateModels(IEnumerable<TEntity> entities);
}
