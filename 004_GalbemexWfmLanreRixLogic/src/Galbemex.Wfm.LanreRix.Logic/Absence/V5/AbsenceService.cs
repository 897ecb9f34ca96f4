/*
 * Adapter for the V5 absence API: the model factories and the event date-time factory go to the
 * shared base class, and this class supplies only the raw data calls through the V5 data service.
 * Each Internal override forwards straight to the matching data service method and returns its
 * LanguageExt Result unchanged. The V5 data service calls take no child key or property values, so
 * create and update stop those arguments here. Children come back empty, properties are reported
 * unavailable and absence requests available.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Absence.V5
{
    internal sealed class AbsenceService : AbsenceServiceBase<
        Data.Resources.Absence.Entities.AbsenceCodeGroupEntity,
        Data.Resources.Absence.Entities.AbsenceCodeEntity,
        Data.Resources.Absence.Entities.AbsenceRequestEntity>, IAbsenceService
    {
        /// <summary>
        /// The V5 data service; every backend call of this class goes through it.
        /// </summary>
        private readonly Data.Resources.Absence.DataServices.V5.IAbsenceDataService _DataService;

        /// <summary>
        /// Only the data service is null-checked here; the factories are handed to the base
        /// constructor.
        /// </summary>
        public AbsenceService(
            Data.Resources.Absence.DataServices.V5.IAbsenceDataService dataService,
            ServiceLayer.Logic.IModelFactory<Data.Resources.Absence.Entities.AbsenceCodeGroupEntity, Absence.Models.AbsenceCodeGroupModel> absenceCodeGroupModelFactory,
            ServiceLayer.Logic.IModelFactory<Data.Resources.Absence.Entities.AbsenceCodeEntity, Absence.Models.AbsenceCodeModel> absenceCodeModelFactory,
            ServiceLayer.Logic.IModelFactory<Data.Common.Entities.SelfServiceDepartment, Absence.Models.AbsenceDepartmentModel> absenceDepartmentModelFactory,
            ServiceLayer.Logic.IModelFactory<Data.Resources.Absence.Entities.AbsenceRequestEntity, Absence.Models.AbsenceRequestModel> absenceRequestModelFactory,
            Common.Factories.IEventDateTimeFactory eventDateTimeFactory)
            : base(absenceCodeGroupModelFactory, absenceCodeModelFactory, absenceDepartmentModelFactory, absenceRequestModelFactory, eventDateTimeFactory)
        {
            _DataService = dataService ?? throw new ArgumentNullException(nameof(dataService));
        }

        /// <summary>
        /// Each override returns the data service task as is, without awaiting it or inspecting its
        /// Result.
        /// </summary>
        protected override Task<LanguageExt.Common.Result<IEnumerable<Data.Resources.Absence.Entities.AbsenceCodeGroupEntity>>> InternalGetAbsenceCodeGroupsAsync(CancellationToken cancellationToken)
        {
            return _DataService.GetAbsenceCodeGroupsAsync(cancellationToken);
        }

        protected override Task<LanguageExt.Common.Result<IEnumerable<Data.Resources.Absence.Entities.AbsenceCodeEntity>>> InternalGetAbsenceCodesAsync(string departmentCode, CancellationToken cancellationToken)
        {
            return _DataService.GetAbsenceCodesAsync(departmentCode, cancellationToken);
        }

        protected override Task<LanguageExt.Common.Result<IEnumerable<Data.Common.Entities.SelfServiceDepartment>>> InternalGetAbsenceDepartmentsAsync(CancellationToken cancellationToken)
        {
            return _DataService.GetAbsenceDepartmentsAsync(cancellationToken);
        }

        protected override Task<LanguageExt.Common.Result<IEnumerable<Data.Resources.Absence.Entities.AbsenceRequestEntity>>> InternalGetAbsenceRequestsAsync(DateTime fromDate, DateTime toDate, int? count, CancellationToken cancellationToken)
        {
            return _DataService.GetAbsenceRequestsAsync(fromDate, toDate, count, cancellationToken);
        }

        /// <summary>
        /// Despite its plural name, this override fetches a single request by its key.
        /// </summary>
        protected override Task<LanguageExt.Common.Result<Data.Resources.Absence.Entities.AbsenceRequestEntity>> InternalGetAbsenceRequestsAsync(string absenceRequestKey, CancellationToken cancellationToken)
        {
            return _DataService.GetAbsenceRequestAsync(absenceRequestKey, cancellationToken);
        }

        /// <summary>
        /// The V5 create call carries no child key or property values, so a V5 request is created
        /// without them; the day count is passed through.
        /// </summary>
        protected override Task<LanguageExt.Common.Result<Data.Resources.Absence.Entities.AbsenceRequestEntity>> InternalCreateAbsenceRequestAsync(Data.Common.Entities.EventDateTime start, Data.Common.Entities.EventDateTime end, int numberOfAbsenceDays, string absenceCodeCode, string departmentCode, string shiftKey, string comment, string childKey, IEnumerable<Data.Resources.Absence.Entities.AbsencePropertyValueEntity> absenceProperties, CancellationToken cancellationToken)
        {
            return _DataService.CreateAbsenceRequestAsync(start, end, numberOfAbsenceDays, absenceCodeCode, departmentCode, shiftKey, comment, cancellationToken);
        }

        /// <summary>
        /// The base signature for update has no day count, and as with create the child key and
        /// properties are not sent to V5.
        /// </summary>
        protected override Task<LanguageExt.Common.Result<Data.Resources.Absence.Entities.AbsenceRequestEntity>> InternalUpdateAbsenceRequestAsync(string selfServiceKey, Data.Common.Entities.EventDateTime start, Data.Common.Entities.EventDateTime end, string absenceCodeCode, string departmentCode, string shiftKey, string comment, string childKey, IEnumerable<Data.Resources.Absence.Entities.AbsencePropertyValueEntity> absenceProperties, CancellationToken cancellationToken)
        {
            return _DataService.UpdateAbsenceRequestAsync(selfServiceKey, start, end, absenceCodeCode, departmentCode, shiftKey, comment, cancellationToken);
        }

        /// <summary>
        /// Delete success comes back as the data service's Result of bool, returned as is.
        /// </summary>
        protected override Task<LanguageExt.Common.Result<bool>> InternalDeleteAbsenceRequestAsync(string absenceRequestKey, CancellationToken cancellationToken)
        {
            return _DataService.DeleteAbsenceRequestAsync(absenceRequestKey, cancellationToken);
        }

        /// <summary>
        /// Completes at once with an empty sequence, so RestAbsenceService returns no children for
        /// V5 without any backend call.
        /// </summary>
        public Task<IEnumerable<Absence.Models.ChildModel>> GetChildrenAsync(CancellationToken cancellationToken)
        {
            // This endpoint is not available in V5 so we return empty content.
            return Task.FromResult(Enumerable.Empty<Absence.Models.ChildModel>());
        }

        /// <summary>
        /// Constant false, in line with the V5 create and update calls having no property
        /// parameter.
        /// </summary>
        public Task<bool> IsAbsencePropertiesAvailable(CancellationToken cancellationToken)
        {
            return Task.FromResult(false);
        }

        /// <summary>
        /// Constant true, so for V5 RestAbsenceService reports requests unavailable only when the
        /// factory returns no service.
        /// </summary>
        public Task<bool> IsAbsenceRequestAvailable(CancellationToken cancellationToken)
        {
            return Task.FromResult(true);
        }
    }
}
