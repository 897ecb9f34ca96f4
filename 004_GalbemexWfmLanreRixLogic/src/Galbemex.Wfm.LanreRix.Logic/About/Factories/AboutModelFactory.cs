/*
 * Maps about entities to models one to one, passing ApiGatVersion and the resource-version
 * dictionary into each model. Select is lazy, so models are built only when enumerated.
 */
using Galbemex.Wfm.LanreRix.Data.Resources.About.Entities;
using Galbemex.Wfm.LanreRix.Logic.About.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.About.Factories;

public sealed class AboutModelFactory
    :
        IModelFactory<AboutEntity, AboutModel>
{
    public IEnumerable<AboutModel> CreateModels(IEnumerable<AboutEntity> entities)
        => entities.Select(
            (AboutEntity entity) => new AboutModel(entity.ApiGatVersion, entity.ApiResourceVersions)
        );
}
