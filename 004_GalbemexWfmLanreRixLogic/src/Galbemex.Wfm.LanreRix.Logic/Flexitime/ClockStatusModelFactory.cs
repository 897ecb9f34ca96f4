/*
 * Maps clock status entities to models by handing each entity to the ClockStatusModel constructor,
 * behind the generic model factory interface.
 */
using Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.Entities;
using Galbemex.Wfm.LanreRix.Logic.Flexitime.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Flexitime
{
    internal sealed class ClockStatusModelFactory : IModelFactory<ClockStatusEntity, ClockStatusModel>
    {
        public IEnumerable<ClockStatusModel> CreateModels(IEnumerable<ClockStatusEntity> entities)
        {
            // Nothing is built until the result is enumerated, and enumerating it twice builds
            // fresh models each time.
            return entities.Select(CreateModel);
        }

        private ClockStatusModel CreateModel(ClockStatusEntity entity)
        {
            return new ClockStatusModel(entity);
        }
    }
}
