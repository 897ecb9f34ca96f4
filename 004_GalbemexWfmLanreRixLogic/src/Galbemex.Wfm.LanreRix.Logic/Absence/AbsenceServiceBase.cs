/*
 * Maps absence data between a REST-facing API and a storage layer that subclasses supply through
 * the protected abstract Internal methods. Each public method awaits one Internal call, which
 * returns a LanguageExt Result, and passes that Result to HandleResult from RestServiceBase.
 * HandleResult is given either a model factory conversion and a typed empty or null value, or just
 * a value. Create and update first turn the caller's DateTime interval into start and end
 * EventDateTime values, and turn property models into entities, before calling the storage layer.
 * No state is shared between calls beyond the injected factories.
 */
using LanguageExt.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Core.Intervals;
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Resources.Absence.Entities;
using Galbemex.Wfm.LanreRix.Logic.Absence.Models;
using Galbemex.Wfm.LanreRix.Logic.Common;
using Galbemex.Wfm.LanreRix.Logic.Common.Factories;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Absence
{
    /// <summary>
    /// The three type parameters let each subclass choose its own entity types for code groups,
    /// codes and requests, while departments always use SelfServiceDepartment.
    /// </summary>
    internal abstract class AbsenceServiceBase<TAbsenceCodeGroupEntity, TAbsenceCodeEntity, TAbsenceRequestEntity> : RestServiceBase
        where TAbsenceCodeGroupEntity : class
        where TAbsenceCodeEntity : class
        where TAbsenceRequestEntity : class
    {
        /// <summary>
        /// Each factory converts one entity type to its model, and only its CreateModels method is
        /// used here, so single entities are wrapped in a list before conversion.
        /// </summary>
        private readonly IModelFactory<TAbsenceCodeGroupEntity, AbsenceCodeGroupModel> _AbsenceCodeGroupModelFactory;
        private readonly IModelFactory<TAbsenceCodeEntity, AbsenceCodeModel> _AbsenceCodeModelFactory;
        private readonly IModelFactory<SelfServiceDepartment, AbsenceDepartmentModel> _AbsenceDepartmentModelFactory;
        private readonly IModelFactory<TAbsenceRequestEntity, AbsenceRequestModel> _AbsenceRequestModelFactory;
        private readonly IEventDateTimeFactory _EventDateTimeFactory;

        protected AbsenceServiceBase(IModelFactory<TAbsenceCodeGroupEntity, AbsenceCodeGroupModel> absenceCodeGroupModelFactory, IModelFactory<TAbsenceCodeEntity, AbsenceCodeModel> absenceCodeModelFactory,
            IModelFactory<SelfServiceDepartment, AbsenceDepartmentModel> absenceDepartmentModelFactory, IModelFactory<TAbsenceRequestEntity, AbsenceRequestModel> absenceRequestModelFactory,
            IEventDateTimeFactory eventDateTimeFactory)
        {
            // Every dependency is checked here and the constructor throws ArgumentNullException on
            // null, so the public methods can use the fields without null checks.
            _AbsenceCodeGroupModelFactory = absenceCodeGroupModelFactory ?? throw new ArgumentNullException(nameof(absenceCodeGroupModelFactory));
            _AbsenceCodeModelFactory = absenceCodeModelFactory ?? throw new ArgumentNullException(nameof(absenceCodeModelFactory));
            _AbsenceDepartmentModelFactory = absenceDepartmentModelFactory ?? throw new ArgumentNullException(nameof(absenceDepartmentModelFactory));
            _AbsenceRequestModelFactory = absenceRequestModelFactory ?? throw new ArgumentNullException(nameof(absenceRequestModelFactory));
            _EventDateTimeFactory = eventDateTimeFactory ?? throw new ArgumentNullException(nameof(eventDateTimeFactory));
        }

        /// <summary>
        /// A subclass reports success or failure through the Result instead of throwing, and the
        /// public wrappers below pass that Result on to HandleResult.
        /// </summary>
        protected abstract Task<Result<IEnumerable<TAbsenceCodeGroupEntity>>> InternalGetAbsenceCodeGroupsAsync(CancellationToken cancellationToken);

        protected abstract Task<Result<IEnumerable<TAbsenceCodeEntity>>> InternalGetAbsenceCodesAsync(string departmentCode, CancellationToken cancellationToken);

        protected abstract Task<Result<IEnumerable<SelfServiceDepartment>>> InternalGetAbsenceDepartmentsAsync(CancellationToken cancellationToken);

        protected abstract Task<Result<IEnumerable<TAbsenceRequestEntity>>> InternalGetAbsenceRequestsAsync(DateTime fromDate, DateTime toDate, int? count, CancellationToken cancellationToken);

        /// <summary>
        /// Despite its plural name, this overload fetches one request by key, and
        /// GetAbsenceRequestAsync calls it.
        /// </summary>
        protected abstract Task<Result<TAbsenceRequestEntity>> InternalGetAbsenceRequestsAsync(string absenceRequestKey, CancellationToken cancellationToken);

        protected abstract Task<Result<TAbsenceRequestEntity>> InternalCreateAbsenceRequestAsync(EventDateTime start, EventDateTime end, int numberOfAbsenceDays, string? absenceCodeCode, string? departmentCode, string? shiftKey, string? comment, string? childKey, IEnumerable<AbsencePropertyValueEntity> absenceProperties, CancellationToken cancellationToken);

        protected abstract Task<Result<TAbsenceRequestEntity>> InternalUpdateAbsenceRequestAsync(string selfServiceKey, EventDateTime start, EventDateTime end, string? absenceCodeCode, string? departmentCode, string? shiftKey, string? comment, string? childKey, IEnumerable<AbsencePropertyValueEntity> absenceProperties, CancellationToken cancellationToken);

        protected abstract Task<Result<bool>> InternalDeleteAbsenceRequestAsync(string absenceRequestKey, CancellationToken cancellationToken);

        public async Task<IEnumerable<AbsenceCodeGroupModel>> GetAbsenceCodeGroupsAsync(CancellationToken cancellationToken)
        {
            Result<IEnumerable<TAbsenceCodeGroupEntity>> result = await InternalGetAbsenceCodeGroupsAsync(cancellationToken);

            // A typed empty array is the last argument, matching the IEnumerable return type, so
            // callers get a sequence rather than null.
            return HandleResult(result, _AbsenceCodeGroupModelFactory.CreateModels, Array.Empty<AbsenceCodeGroupModel>());
        }

        public async Task<IEnumerable<AbsenceCodeModel>> GetAbsenceCodesAsync(string departmentCode, CancellationToken cancellationToken)
        {
            Result<IEnumerable<TAbsenceCodeEntity>> result = await InternalGetAbsenceCodesAsync(departmentCode, cancellationToken);

            return HandleResult(result, _AbsenceCodeModelFactory.CreateModels, Array.Empty<AbsenceCodeModel>());
        }

        public async Task<IEnumerable<AbsenceDepartmentModel>> GetAbsenceDepartmentsAsync(CancellationToken cancellationToken)
        {
            // Unlike the other list methods, null is passed and the null check below builds an
            // empty list itself, so conversion happens outside HandleResult.
            IEnumerable<SelfServiceDepartment>? resultEntity = HandleResult<IEnumerable<SelfServiceDepartment>>(await InternalGetAbsenceDepartmentsAsync(cancellationToken), null);

            return resultEntity == null ? new List<AbsenceDepartmentModel>() : _AbsenceDepartmentModelFactory.CreateModels(resultEntity);
        }

        public async Task<IEnumerable<AbsenceRequestModel>> GetAbsenceRequestsAsync(DateTime fromDate, DateTime toDate, int? count, CancellationToken cancellationToken)
        {
            Result<IEnumerable<TAbsenceRequestEntity>> result = await InternalGetAbsenceRequestsAsync(fromDate, toDate, count, cancellationToken);

            // The lambda passes the whole entity sequence to the factory in one call.
            return HandleResult(result, entity => _AbsenceRequestModelFactory.CreateModels(entity), Array.Empty<AbsenceRequestModel>());
        }

        public async Task<AbsenceRequestModel?> GetAbsenceRequestAsync(string absenceRequestKey, CancellationToken cancellationToken)
        {
            Result<TAbsenceRequestEntity> result = await InternalGetAbsenceRequestsAsync(absenceRequestKey, cancellationToken);

            // The single entity goes in a one-element list because the factory only converts
            // sequences. FirstOrDefault yields null if the factory produces no model.
            return HandleResult(result, entity => _AbsenceRequestModelFactory.CreateModels(new List<TAbsenceRequestEntity> { entity }).FirstOrDefault(), null);
        }

        public async Task<AbsenceRequestModel?> CreateAbsenceRequestAsync(Interval<DateTime> interval, bool isAllDayEvent, int numberOfAbsenceDays, string? absenceCodeCode, string? departmentCode, string? shiftKey, string? comment, string? childKey, IEnumerable<AbsencePropertyValueModel> absenceProperties, CancellationToken cancellationToken)
        {
            // The isAllDayEvent flag goes to the factory for both ends, so start and end are built
            // the same way.
            EventDateTime start = _EventDateTimeFactory.Create(interval.Start, isAllDayEvent);
            // For all-day events one day is taken off the interval end, so an interval from day 3
            // to day 5 is sent with an end on day 4. Timed events keep the end as given.
            EventDateTime end = _EventDateTimeFactory.Create(isAllDayEvent ? interval.End.AddDays(-1) : interval.End, isAllDayEvent);

            // Select is lazy, so the entities are built only when the storage layer enumerates
            // absenceProps, and again on each further enumeration.
            IEnumerable<AbsencePropertyValueEntity> absenceProps = absenceProperties.Select(p => new AbsencePropertyValueEntity
            {
                Key = p.Key,
                Value = p.Value
            });

            // numberOfAbsenceDays is passed through unchanged, and the converted start and end
            // replace the raw interval.
            Result<TAbsenceRequestEntity> result = await InternalCreateAbsenceRequestAsync(start, end, numberOfAbsenceDays, absenceCodeCode, departmentCode, shiftKey, comment, childKey, absenceProps, cancellationToken);

            // As in GetAbsenceRequestAsync, the created entity is wrapped in a list for the
            // factory, and its first model, or null, is returned.
            return HandleResult(result, entity => _AbsenceRequestModelFactory.CreateModels(new List<TAbsenceRequestEntity> { entity }).FirstOrDefault(), null);
        }

        public async Task<AbsenceRequestModel?> UpdateAbsenceRequestAsync(string selfServiceKey, Interval<DateTime> interval, bool isAllDayEvent, int numberOfAbsenceDays, string? absenceCodeCode, string? departmentCode, string? shiftKey, string? comment, string? childKey, IEnumerable<AbsencePropertyValueModel> absenceProperties, CancellationToken cancellationToken)
        {
            // Start and end are derived exactly as in CreateAbsenceRequestAsync, so both paths
            // treat all-day intervals the same way.
            EventDateTime start = _EventDateTimeFactory.Create(interval.Start, isAllDayEvent);
            EventDateTime end = _EventDateTimeFactory.Create(isAllDayEvent ? interval.End.AddDays(-1) : interval.End, isAllDayEvent);

            IEnumerable<AbsencePropertyValueEntity> absenceProps = absenceProperties.Select(p => new AbsencePropertyValueEntity
            {
                Key = p.Key,
                Value = p.Value
            });

            // selfServiceKey names the request to update and is passed first, ahead of the
            // converted dates and properties.
            Result<TAbsenceRequestEntity> result = await InternalUpdateAbsenceRequestAsync(selfServiceKey, start, end, absenceCodeCode, departmentCode, shiftKey, comment, childKey, absenceProps, cancellationToken);

            return HandleResult(result, entity => _AbsenceRequestModelFactory.CreateModels(new List<TAbsenceRequestEntity> { entity }).FirstOrDefault(), null);
        }

        public async Task<bool> DeleteAbsenceRequestAsync(string absenceRequestKey, CancellationToken cancellationToken)
        {
            Result<bool> result = await InternalDeleteAbsenceRequestAsync(absenceRequestKey, cancellationToken);

            // This two-argument HandleResult overload takes the bool Result directly with false as
            // its second argument, since no model conversion is needed.
            return HandleResult(result, false);
        }
    }
}
