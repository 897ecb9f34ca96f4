/*
 * Turns absence code group entities into group models, giving each model the injected group-type
 * parser along with the entity's key, name and raw type. CreateModels maps lazily with Select, so
 * the null check on an entity runs only when the results are enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galbemex.Wfm.LanreRix.Data.Resources.Absence.Entities;
using Galbemex.Wfm.LanreRix.Logic.Absence.Factories;
using Galbemex.Wfm.LanreRix.Logic.Absence.Models;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Parsers;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Absence.Factories
{
    internal sealed class AbsenceCodeGroupModelFactory : IModelFactory<AbsenceCodeGroupEntity, AbsenceCodeGroupModel>
    {
        private readonly IAbsenceGroupTypeParser _AbsenceGroupTypeParser;

        public IEnumerable<AbsenceCodeGroupModel> CreateModels(IEnumerable<AbsenceCodeGroupEntity> entities)
        {
            return entities.Select(CreateModel);
        }

        public AbsenceCodeGroupModelFactory(IAbsenceGroupTypeParser absenceGroupTypeParser) 
        {
            // A null parser is rejected here, so CreateModel can always hand a parser to the
            // model.
            _AbsenceGroupTypeParser = absenceGroupTypeParser ?? throw new ArgumentNullException(nameof(absenceGroupTypeParser));
        }

        private AbsenceCodeGroupModel CreateModel(AbsenceCodeGroupEntity entity) 
        {
            if (entity == null) 
                throw new ArgumentNullException(nameof(entity));

            // Type is passed on as the entity holds it, without being parsed, together with the
            // parser that the model receives.
            return new AbsenceCodeGroupModel(_AbsenceGroupTypeParser, entity.Key, entity.Name, entity.Type);
        }
    }
}
