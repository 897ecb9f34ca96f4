/*
 * Maps Department entities to DepartmentModel objects by copying Code, Name and ShortName one to
 * one.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Logic.Common.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Config.Factories
{
    public sealed class DepartmentModelFactory : IModelFactory<Department ,DepartmentModel>
    {
        public IEnumerable<DepartmentModel> CreateModels(IEnumerable<Department> entities)
        {
            // Select is deferred, so the models are built only when the result is enumerated, and
            // built anew on each enumeration.
            return entities.Select(entity =>
                new DepartmentModel(
                    code: entity.Code,
                    name: entity.Name,
                    shortName: entity.ShortName));
        }
    }
}
