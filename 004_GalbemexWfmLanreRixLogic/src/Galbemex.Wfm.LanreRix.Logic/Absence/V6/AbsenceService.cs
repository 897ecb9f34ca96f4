/*
 * Adapter for the V6 absence API, built on the same base class as the V5 adapter but with child
 * and property support. Each Internal override forwards straight to the V6 data service and
 * returns its LanguageExt Result unchanged, and create and update pass the child key and property
 * entities through. Children are read from the data service and turned into models by the child
 * model factory through the inherited HandleResult, with an empty array as fallback. Both
 * availability checks are constant true.
 */
using LanguageExt.Common;

namespace Galbemex.Wfm.LanreRix.Logic.Absence.V6
{
    internal sealed class AbsenceService : AbsenceServiceBase<
        Data.Resources.Absence.Entities.AbsenceCodeGroupEntity,
        Data.Resources.Absence.Entities.AbsenceCodeEntity,
        Data.Resources.Absence.Entities.AbsenceRequestEntity>, IAbsenceService
    {
        private readonly Data.Resources.Absence.DataServices.V6.IAbsenceDataService _DataService;
        /// <summary>
        /// Kept here rather than passed to the base class; only GetChildrenAsync uses it.
        /// </summary>
        private readonly ServiceLayer.Logic.IModelFactory<Data.Resources.Absence.Entities.ChildEntity, Absence.Models.ChildModel> _ChildModelFactory;

        /// <summary>
        /// The data service and child factory are null-checked here; the other factories go to the
        /// base constructor.
        /// </summary>
        public AbsenceService(
            Data.Resources.Absence.DataServices.V6.IAbsenceDataService dataService,
            ServiceLayer.Logic.IModelFactory<Data.Resources.Absence.Entities.AbsenceCodeGroupEntity, Absence.Models.AbsenceCodeGroupModel> absenceCodeGroupModelFactory,
            ServiceLayer.Logic.IModelFactory<Data.Resources.Absence.Entities.AbsenceCodeEntity, Absence.Models.AbsenceCodeModel> absenceCodeModelFactory,
            ServiceLayer.Logic.IModelFactory<Data.Common.Entities.SelfServiceDepartment, Absence.Models.AbsenceDepartmentModel> absenceDepartmentModelFactory,
            ServiceLayer.Logic.IModelFactory<Data.Resources.Absence.Entities.ChildEntity, Absence.Models.ChildModel> childModelFactory,
            ServiceLayer.Logic.IModelFactory<Data.Resources.Absence.Entities.AbsenceRequestEntity, Absence.Models.AbsenceRequestModel> absenceRequestModelFactory,
            Common.Factories.IEventDateTimeFactory eventDateTimeFactory)
            : base(absenceCodeGroupModelFactory, absenceCodeModelFactory, absenceDepartmentModelFactory, absenceRequestModelFactory, eventDateTimeFactory)
        {
            _DataService = dataService ?? throw new ArgumentNullException(nameof(dataService));
            _ChildModelFactory = childModelFactory ?? throw new ArgumentNullException(nameof(childModelFactory));
        }

        /// <summary>
        /// Each override returns the data service task as is, without awaiting it or inspecting its
        /// Result.
        /// </summary>
        protected override Task<Result<IEnumerable<Data.Resources.Absence.Entities.AbsenceCodeGroupEntity>>> InternalGetAbsenceCodeGroupsAsync(CancellationToken cancellationToken)
        {
            return _DataService.GetAbsenceCodeGroupsAsync(cancellationToken);
        }

        protected override Task<Result<IEnumerable<Data.Resources.Absence.Entities.AbsenceCodeEntity>>> InternalGetAbsenceCodesAsync(string departmentCode, CancellationToken cancellationToken)
        {
            return _DataService.GetAbsenceCodesAsync(departmentCode, cancellationToken);
        }

        protected override Task<Result<IEnumerable<Data.Common.Entities.SelfServiceDepartment>>> InternalGetAbsenceDepartmentsAsync(CancellationToken cancellationToken)
        {
            return _DataService.GetAbsenceDepartmentsAsync(cancellationToken);
        }

        protected override Task<Result<IEnumerable<Data.Resources.Absence.Entities.AbsenceRequestEntity>>> InternalGetAbsenceRequestsAsync(DateTime fromDate, DateTime toDate, int? count, CancellationToken cancellationToken)
        {
            return _DataService.GetAbsenceRequestsAsync(fromDate, toDate, count, cancellationToken);
        }

        /// <summary>
        /// Despite its plural name, this override fetches a single request by its key.
        /// </summary>
        protected override Task<Result<Data.Resources.Absence.Entities.AbsenceRequestEntity>> InternalGetAbsenceRequestsAsync(string absenceRequestKey, CancellationToken cancellationToken)
        {
            return _DataService.GetAbsenceRequestAsync(absenceRequestKey, cancellationToken);
        }

        /// <summary>
        /// Unlike V5, the child key and property entities reach the data service along with the day
        /// count.
        /// </summary>
        protected override Task<Result<Data.Resources.Absence.Entities.AbsenceRequestEntity>> InternalCreateAbsenceRequestAsync(Data.Common.Entities.EventDateTime start, Data.Common.Entities.EventDateTime end, int numberOfAbsenceDays, string absenceCodeCode, string departmentCode, string shiftKey, string comment, string childKey, IEnumerable<Data.Resources.Absence.Entities.AbsencePropertyValueEntity> absenceProperties, CancellationToken cancellationToken)
        {
            return _DataService.CreateAbsenceRequestAsync(start, end, numberOfAbsenceDays, absenceCodeCode, departmentCode, shiftKey, comment, childKey, absenceProperties, cancellationToken);
        }

        /// <summary>
        /// Update also forwards the child key and properties; the base signature for update has no
        /// day count.
        /// </summary>
        protected override Task<Result<Data.Resources.Absence.Entities.AbsenceRequestEntity>> InternalUpdateAbsenceRequestAsync(string selfServiceKey, Data.Common.Entities.EventDateTime start, Data.Common.Entities.EventDateTime end, string absenceCodeCode, string departmentCode, string shiftKey, string comment, string childKey, IEnumerable<Data.Resources.Absence.Entities.AbsencePropertyValueEntity> absenceProperties, CancellationToken cancellationToken)
        {
            return _DataService.UpdateAbsenceRequestAsync(selfServiceKey, start, end, absenceCodeCode, departmentCode, shiftKey, comment, childKey, absenceProperties, cancellationToken);
        }

        protected override Task<Result<bool>> InternalDeleteAbsenceRequestAsync(string absenceRequestKey, CancellationToken cancellationToken)
        {
            return _DataService.DeleteAbsenceRequestAsync(absenceRequestKey, cancellationToken);
        }

        public async Task<IEnumerable<Absence.Models.ChildModel>> GetChildrenAsync(CancellationToken cancellationToken)
        {
            // The inherited HandleResult receives the response, the child factory's CreateModels
            // as converter and an empty array as fallback value.
            var response = await _DataService.GetChildrenAsync(cancellationToken);
            return HandleResult(response, _ChildModelFactory.CreateModels, Array.Empty<Absence.Models.ChildModel>());

        }

        /// <summary>
        /// Constant true, matching the V6 create and update calls that carry property values.
        /// </summary>
        public Task<bool> IsAbsencePropertiesAvailable(CancellationToken cancellationToken)
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Constant true, so for V6 RestAbsenceService reports requests unavailable only when the
        /// factory returns no service.
        /// </summary>
        public Task<bool> IsAbsenceRequestAvailable(CancellationToken cancellationToken)
        {
            return Task.FromResult(true);
        }
    }
}
