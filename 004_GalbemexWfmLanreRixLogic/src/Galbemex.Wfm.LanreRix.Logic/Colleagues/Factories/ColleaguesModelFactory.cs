/*
 * Maps V1.1 colleague entities to ColleagueModel. Each missing name or phone field is replaced
 * with an empty string, so models built here never hold null.
 */
using System.Collections.Generic;
using System.Linq;
using Galbemex.Wfm.LanreRix.Data.Resources.Colleagues.Entities.V1._1;
using Galbemex.Wfm.LanreRix.Logic.Colleagues.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Colleagues.Factories
{
    public sealed class ColleaguesModelFactory : IModelFactory<ColleaguesEntity, ColleagueModel>
    {
        public IEnumerable<ColleagueModel> CreateModels(IEnumerable<ColleaguesEntity> entities)
        {
            // Select is deferred, so the mapping runs again each time the returned sequence is
            // enumerated, including a sequence held in the cache.
            return entities.Select(CreateModel);
        }

        private ColleagueModel CreateModel(ColleaguesEntity entity)
        {
            // Null fields become empty strings. For example, an entity without MiddleName yields
            // MiddleName "".
            string firstName = entity.FirstName ?? string.Empty;
            string middleName = entity.MiddleName ?? string.Empty;
            string lastName = entity.LastName ?? string.Empty;
            string mobilePhoneNumber = entity.MobilePhone ?? string.Empty;
            string workPhoneNumber = entity.WorkPhone ?? string.Empty;

            return new ColleagueModel
            {
                FirstName = firstName,
                LastName = lastName,
                MiddleName = middleName,
                MobilePhoneNumber = mobilePhoneNumber,
                WorkPhoneNumber = workPhoneNumber,
            };
        }
    }
}
