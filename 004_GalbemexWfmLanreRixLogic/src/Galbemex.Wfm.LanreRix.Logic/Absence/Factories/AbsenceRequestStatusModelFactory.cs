/*
 * Maps status entities onto absence request status models, copying the code, processor, last
 * processed time and processor comment. The mapping is lazy, so the null check on an entity runs
 * only on enumeration.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Logic.Absence.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Absence.Factories
{
    internal sealed class AbsenceRequestStatusModelFactory : IModelFactory<Status, AbsenceRequestStatusModel>
    {
        public IEnumerable<AbsenceRequestStatusModel> CreateModels(IEnumerable<Status> entities)
        {
            return entities.Select(CreateModel);
        }

        private AbsenceRequestStatusModel CreateModel(Status entity)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            return new AbsenceRequestStatusModel(entity.Code, entity.ProcessedBy, entity.LastProcessed, entity.ProcessorComment);
        }
    }
}
