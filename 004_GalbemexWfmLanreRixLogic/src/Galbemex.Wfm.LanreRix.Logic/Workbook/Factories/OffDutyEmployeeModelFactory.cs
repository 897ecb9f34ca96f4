/*
 * Turns off-duty employee entities into models. It copies the shift key, deputy flag, display date
 * and personal fields, and rebuilds the department as a DepartmentModel. Each model starts with an
 * empty availability list, so the entity supplies no availability.
 */
using System.Collections.Generic;
using System.Linq;
using Galbemex.Wfm.LanreRix.Data.Resources.Workbook.Entities.V1;
using Galbemex.Wfm.LanreRix.Logic.Common.Models;
using Galbemex.Wfm.LanreRix.Logic.Workbook.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Workbook.Factories
{
    public sealed class OffDutyEmployeeModelFactory : IModelFactory<OffDutyEmployeeEntity, OffDutyEmployeeModel>
    {
        public IEnumerable<OffDutyEmployeeModel> CreateModels(IEnumerable<OffDutyEmployeeEntity> entities)
        {
            // Select is deferred, so entities are mapped only when the result is enumerated. Each
            // enumeration maps them again and builds new model instances.
            return entities.Select(CreateModel);
        }

        private OffDutyEmployeeModel CreateModel(OffDutyEmployeeEntity entity)
        {            
            return new OffDutyEmployeeModel(entity.OffDutyShiftKey, new DepartmentModel(entity.Department.Code, entity.Department.Name, entity.Department.ShortName), entity.IsDeputy, entity.DisplayDate, entity.EmployeeKey, entity.FirstName, entity.MiddleName, entity.LastName, entity.Initials, entity.Nickname, entity.Presence, new List<AvailabilityModel>());
        }
    }
}
