/*
 * Maps default-value entities to models that carry only the department code; no other entity data
 * is copied.
 */
using System.Collections.Generic;
using System.Linq;
using Galbemex.Wfm.LanreRix.Data.Resources.Config.Entities;
using Galbemex.Wfm.LanreRix.Logic.Config.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Config.Factories
{
    public sealed class ConfigModelFactory : IModelFactory<DefaultValueEntity, DefaultValueModel>
    {
        public IEnumerable<DefaultValueModel> CreateModels(IEnumerable<DefaultValueEntity> entities)
        {
            // Select is deferred, so the mapping runs only when the result is enumerated, and each
            // enumeration builds new model instances.
            return entities.Select(CreateModel);
        }

        private DefaultValueModel CreateModel(DefaultValueEntity defaultValueEntity)
        {
            return new DefaultValueModel(defaultValueEntity.DepartmentCode);
        }
    }
}
