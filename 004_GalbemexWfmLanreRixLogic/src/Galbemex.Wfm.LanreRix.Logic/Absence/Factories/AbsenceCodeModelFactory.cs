/*
 * Builds absence code models from entities by handing the nested group, child requirement and
 * property entities to three injected factories and combining their results with the code's own
 * fields. Each nested entity is wrapped in a one-element collection so the collection-based
 * factory interface can be reused, and the first result is taken. A code whose group yields no
 * model fails with InvalidOperationException, while a missing child requirement is allowed and
 * becomes null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galbemex.Wfm.LanreRix.Data.Resources.Absence.Entities;
using Galbemex.Wfm.LanreRix.Logic.Absence.Factories;
using Galbemex.Wfm.LanreRix.Logic.Absence.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Absence.Factories
{
    internal sealed class AbsenceCodeModelFactory : IModelFactory<AbsenceCodeEntity, AbsenceCodeModel>
    {
        private readonly IModelFactory<AbsenceCodeGroupEntity, AbsenceCodeGroupModel> _AbsenceGroupModelFactory;
        private readonly IModelFactory<ChildRequirementEntity, ChildRequirementModel> _ChildRequirementFactory;
        private readonly IModelFactory<AbsencePropertyEntity, AbsencePropertyModel> _AbsencePropertyFactory;

        public AbsenceCodeModelFactory(
            IModelFactory<AbsenceCodeGroupEntity, AbsenceCodeGroupModel> absenceGroupModelFactory,
            IModelFactory<ChildRequirementEntity, ChildRequirementModel> childRequirementFactory,
            IModelFactory<AbsencePropertyEntity, AbsencePropertyModel> absencePropertyFactory) 
        {
            _AbsenceGroupModelFactory = absenceGroupModelFactory ?? throw new ArgumentNullException(nameof(absenceGroupModelFactory));
            _ChildRequirementFactory = childRequirementFactory;
            _AbsencePropertyFactory = absencePropertyFactory;
        }

        public IEnumerable<AbsenceCodeModel> CreateModels(IEnumerable<AbsenceCodeEntity> entities)
        {
            return entities.Select(CreateModel);
        }

        private AbsenceCodeModel CreateModel(AbsenceCodeEntity entity) 
        {
            if (entity == null) 
                throw new ArgumentNullException(nameof(entity));

            // FirstOrDefault returns null only if the group factory yields an empty sequence; with
            // AbsenceCodeGroupModelFactory injected, a null AbsenceGroup instead throws
            // ArgumentNullException when FirstOrDefault enumerates the result.
            var group = _AbsenceGroupModelFactory
                .CreateModels([entity.AbsenceGroup])
                .FirstOrDefault();

            // A null ChildRequirement yields a null requirement without calling the factory, so
            // the requirement factory never receives a null element from here.
            var requirement = 
                entity.ChildRequirement == null 
                    ? null
                    : _ChildRequirementFactory
                        .CreateModels([entity.ChildRequirement])
                        .FirstOrDefault();

            // When AbsenceProperties is null the property factory receives an empty list, so it
            // always gets a sequence; its result is passed to the model without being enumerated
            // in this method.
            return new AbsenceCodeModel(
                entity.Code, 
                entity.Name,
                entity.ShortName,
                entity.Description,
                entity.AllowRegisterHourAbsence,
                entity.AllowRegisterComment,
                entity.DefaultDaysOfAbsence,
                entity.SortOrder,
                requirement,
                _AbsencePropertyFactory.CreateModels(entity.AbsenceProperties ?? new List<AbsencePropertyEntity>()),
                group ?? throw new InvalidOperationException());
        }
    }
}
