/*
 * Maps action report entities to models by handing each entity to the ActionReportModel
 * constructor, behind the generic model factory interface.
 */
using Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.Entities;
using Galbemex.Wfm.LanreRix.Logic.Flexitime.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Flexitime
{
    internal sealed class ActionReportModelFactory : IModelFactory<ActionReportEntity, ActionReportModel>
    {
        public IEnumerable<ActionReportModel> CreateModels(IEnumerable<ActionReportEntity> entities)
        {
            // Select is lazy, so models are built only when the result is enumerated, and built
            // afresh on each enumeration.
            return entities.Select(CreateModel);
        }

        private ActionReportModel CreateModel(ActionReportEntity entity)
        {
            return new ActionReportModel(entity);
        }
    }
}
