/*
 * Assembles absence request models from request entities, resolving department, absence code and
 * request status through three injected factories and mapping property values inline. Each nested
 * entity goes through its factory as a one-element collection and the first result is taken; a
 * missing result throws InvalidOperationException when the model is built. Start and end fall back
 * from a timestamp to a date, and a request counts as whole-day unless both ends carry a
 * timestamp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Resources.Absence.Entities;
using Galbemex.Wfm.LanreRix.Logic.Absence.Factories;
using Galbemex.Wfm.LanreRix.Logic.Absence.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Absence.Factories
{
    internal sealed class AbsenceRequestModelFactory : IModelFactory<AbsenceRequestEntity, AbsenceRequestModel>
    {
        private readonly IModelFactory<SelfServiceDepartment, AbsenceDepartmentModel> _DepartmentModelFactory;
        private readonly IModelFactory<AbsenceCodeEntity, AbsenceCodeModel> _AbsenceCodeModelFactory;
        private readonly IModelFactory<Status, AbsenceRequestStatusModel> _RequestStatusModelFactory;

        public AbsenceRequestModelFactory(
            IModelFactory<SelfServiceDepartment, AbsenceDepartmentModel> departmentModelFactory,
            IModelFactory<AbsenceCodeEntity, AbsenceCodeModel> absenceCodeModelFactory,
            IModelFactory<Status, AbsenceRequestStatusModel> selfServiceStatusModelFactory) 
        {
            _DepartmentModelFactory = departmentModelFactory ?? throw new ArgumentNullException(nameof(departmentModelFactory));
            _AbsenceCodeModelFactory = absenceCodeModelFactory ?? throw new ArgumentNullException(nameof(absenceCodeModelFactory));
            _RequestStatusModelFactory = selfServiceStatusModelFactory ?? throw new ArgumentNullException(nameof(selfServiceStatusModelFactory));
            _AbsenceCodeModelFactory = absenceCodeModelFactory;
        }

        public IEnumerable<AbsenceRequestModel> CreateModels(IEnumerable<AbsenceRequestEntity> entities)
        {
            return entities.Select(CreateModel);
        }

        private AbsenceRequestModel CreateModel(AbsenceRequestEntity entity)
        {
            // Each bound prefers its DateTime value, then its Date value, and becomes
            // DateTime.MinValue when both are null.
            var start = entity.Start.DateTime ?? entity.Start.Date ?? DateTime.MinValue;
            var end = entity.End.DateTime ?? entity.End.Date ?? DateTime.MinValue;
            // True when either end lacks a timestamp; for example, a Start with a DateTime and an
            // End with only a Date gives wholeDay true, while start still keeps its time of day.
            var wholeDay = entity.Start.DateTime is null || entity.End.DateTime is null;

            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            var department = _DepartmentModelFactory
                .CreateModels([entity.Department])
                .FirstOrDefault();

            var code = _AbsenceCodeModelFactory
                .CreateModels([entity.AbsenceCode])
                .FirstOrDefault();

            var requestStatus = _RequestStatusModelFactory
                .CreateModels([entity.RequestStatus])
                .FirstOrDefault();
            // Property values are projected lazily, and a null collection becomes an empty one, so
            // the model never receives null here.
            var absencePropertyValues = entity.AbsencePropertyValues?.Select(p => {
                return new AbsencePropertyValueModel(p.Key, p.Value);
            }) ?? [];

            // The null-coalescing throws run in argument order, so a missing department is
            // reported before a missing code or status.
            return new AbsenceRequestModel(
                entity.Key,
                entity.NumberOfAbsenceDays,
                start,
                end,
                wholeDay,
                department ?? throw new InvalidOperationException(),
                code ?? throw new InvalidOperationException(),
                entity.ShiftKey,
                requestStatus ?? throw new InvalidOperationException(),
                entity.Comment,
                entity.ChildKey,
                absencePropertyValues);
        }
    }
}
