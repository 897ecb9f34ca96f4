/*
 * Maps self-service department entities one-to-one onto absence department models, copying code,
 * name, short name, display name and tree code. Because the mapping is a lazy Select, a null
 * entity throws ArgumentNullException only when that element is enumerated.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Logic.Absence.Factories;
using Galbemex.Wfm.LanreRix.Logic.Absence.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Absence.Factories
{
    internal sealed class AbsenceDepartmentModelFactory : IModelFactory<SelfServiceDepartment, AbsenceDepartmentModel>
    {
        public IEnumerable<AbsenceDepartmentModel> CreateModels(IEnumerable<SelfServiceDepartment> entities)
        {
            return entities.Select(CreateModel);
        }

        private AbsenceDepartmentModel CreateModel(SelfServiceDepartment entity)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            return new AbsenceDepartmentModel(entity.Code, entity.Name, entity.ShortName, entity.DisplayName, entity.TreeCode);
        }
    }
}
