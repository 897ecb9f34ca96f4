/*
 * Maps each about-resource entity to a model holding its resource versions. The projection is
 * lazy, so models are built only when the result is enumerated.
 */
using Galbemex.Wfm.LanreRix.Data.Resources.About.Entities;
using Galbemex.Wfm.LanreRix.Logic.About.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.About.Factories;

public sealed class AboutResourceModelFactory
    :
        IModelFactory<AboutResourceEntity, AboutResourceModel>
{
    public IEnumerable<AboutResourceModel> CreateModels(IEnumerable<AboutResourceEntity> entities)
        => entities.Select((AboutResourceEntity entity) => new AboutResourceModel(entity.ResourceVersions));
}
