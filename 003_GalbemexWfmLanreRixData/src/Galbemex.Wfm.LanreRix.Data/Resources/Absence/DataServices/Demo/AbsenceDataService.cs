namespace Galbemex.Wfm.LanreRix.Data.Resources.Absence.DataServices.Demo
{
    using Common.Demo;
    using Common.Demo.Scenarios;
    using Common.Entities;
    using Common.ExtensionMethods;
    using Entities;
    using LanguageExt.Common;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using V6 = Absence.DataServices.V6;

    /// <summary>
    /// Provides absence services.
    /// </summary>
    public sealed class AbsenceDataService : IAbsenceDataService, V6.IAbsenceDataService
    {
        private readonly
            IDemoDataService _DemoDataService;

        /// <summary>
        /// Initializes a new instance of the <see cref="AbsenceDataService"/> class.
        /// </summary>
        /// <param name="demoDataService">The demo data service.</param>
        public AbsenceDataService(IDemoDataService demoDataService)
        {
            _DemoDataService = demoDataService ?? throw new ArgumentNullException(nameof(demoDataService));
        }

        #region IAbsenceDataService members ---------------------------------------------------------------------------

        /// <summary>
        /// Gets a list of all available absence code groups.
        /// </summary>
        public Task<Result<IEnumerable<AbsenceCodeGroupEntity>>> GetAbsenceCodeGroupsAsync(CancellationToken cancellationToken)
        {
            return _DemoDataService.AbsenceGroups.ToTaskResult();
        }

        /// <summary>
        /// Gets a list of all available absence codes with given absence code group.
        /// </summary>
        /// <param name="absenceCodeGroup">The absence code groups to return absence codes for.</param>
        /// <param name="departmentCode">Department Code</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Result of all available absence codes for a given absence code group.</returns>
        public Task<Result<IEnumerable<AbsenceCodeEntity>>> GetAbsenceCodesAsync(string absenceCodeGroup, string departmentCode, CancellationToken cancellationToken)
        {
            return _DemoDataService.AbsenceCodes.Where(ac => ac.AbsenceGroup.Key == absenceCodeGroup)
                                                .ToTaskResult();
        }

        /// <summary>
        /// Gets a list of all available absence codes.
        /// </summary>
        /// <param name="departmentCode">Department Code</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public Task<Result<IEnumerable<AbsenceCodeEntity>>> GetAbsenceCodesAsync(string departmentCode, CancellationToken cancellationToken)
        {
            return _DemoDataService.AbsenceCodes.ToTaskResult();
        }

        /// <summary>
        /// Gets an absence code by id.
        /// </summary>
        /// <param name="absenceCode">Unique absence code</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Result with AbsenceCode</returns>
        public Task<Result<AbsenceCodeEntity>> GetAbsenceCodeAsync(string absenceCode, CancellationToken cancellationToken)
        {
            return _DemoDataService.AbsenceCodes.FirstOrDefault(ac => ac.Code == absenceCode)
                                                .ToTaskResult();
        }

        /// <summary>
        /// Gets a list of available departments avalible for absencs.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Result with SelfServiceDepartment with type availble for used in timeregistration</returns>
        public Task<Result<IEnumerable<SelfServiceDepartment>>> GetAbsenceDepartmentsAsync(CancellationToken cancellationToken)
        {
            return _DemoDataService.Departments.Select(CreateSelfServiceDepartment)
                                               .ToTaskResult();
        }

        private static SelfServiceDepartment CreateSelfServiceDepartment(Department department)
        {
            return new SelfServiceDepartment
            {
                Code = department.Code,
                ShortName = department.ShortName,
                DisplayName = $"{department.Code} - {department.ShortName}",
                Name = department.Name
            };
        }

        /// <summary>
        /// Gets a number of absence requests based on provided filter criteria.
        /// </summary>
        /// <param name="fromDate">Start of time period used for the search.</param>
        /// <param name="toDate">End of time period used for the search.</param>
        /// <param name="count">Count of shifts returned</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Result of absence requests.</returns>
        public Task<Result<IEnumerable<AbsenceRequestEntity>>> GetAbsenceRequestsAsync(DateTime fromDate, DateTime toDate, int? count, CancellationToken cancellationToken)
        {
            return Enumerable.Empty<AbsenceRequestEntity>().ToTaskResult();
        }

        /// <summary>
        /// Get one absence request 
        /// </summary>
        /// <param name="absenceRequestKey">Identifikator for absence request</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Resultat for one absence request</returns>
        public Task<Result<AbsenceRequestEntity>> GetAbsenceRequestAsync(string absenceRequestKey, CancellationToken cancellationToken)
        {
            var start = new EventDateTime { Date = DateTime.Today, DateTime = DateTime.Today.AddHours(12) };
            var end = new EventDateTime { Date = DateTime.Today, DateTime = DateTime.Today.AddHours(14) };
            var absRequest = new AbsenceRequestEntity
            {
                Key = Guid.NewGuid().ToString(),
                AbsenceCode = _DemoDataService.AbsenceCodes.FirstOrDefault(),
                Department = CreateSelfServiceDepartment(_DemoDataService.Departments.FirstOrDefault()),
                Start = start,
                End = end,
                Comment = string.Empty,
                RequestStatus = new Status { Code = "unprocessed" },
                NumberOfAbsenceDays = GetNumberOfDays(start, end),
                AbsencePropertyValues = new List<AbsencePropertyValueEntity>()
            };
            return Task.FromResult(new Result<AbsenceRequestEntity>(absRequest));
        }


        /// <summary>
        /// Create a new absence request
        /// </summary>
        /// <param name="from">From date</param>
        /// <param name="to">To date</param>
        /// <param name="numberOfAbsenceDays">Number of absence days</param>
        /// <param name="absenceCode">Absence code</param>
        /// <param name="departmentCode">Department code</param>
        /// <param name="shiftKey">Shift key</param>
        /// <param name="comment">Comment</param>
        /// <param name="childKey">Child key</param>
        /// <param name="absenceProperties">Absence properties</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Resultat for the created absence request</returns>
        public Task<Result<AbsenceRequestEntity>> CreateAbsenceRequestAsync(EventDateTime from, EventDateTime to, int numberOfAbsenceDays, string absenceCode, string departmentCode, string shiftKey, string comment, string childKey, IEnumerable<AbsencePropertyValueEntity> absenceProperties, CancellationToken cancellationToken)
        {
            var absRequestAbsCode = _DemoDataService.AbsenceCodes.Select(ac => new AbsenceCodeEntity
                                                               {
                                                                   Code = ac.Code,
                                                                   Name = ac.Name,
                                                                   Description = ac.Description,
                                                                   ShortName = ac.ShortName,
                                                                   AbsenceGroup = ac.AbsenceGroup
                                                               })
                                                         .FirstOrDefault(ac => ac.Code == absenceCode);

            var absRequestDept = _DemoDataService.Departments.Select(CreateSelfServiceDepartment)
                                                 .FirstOrDefault(p => p.Code == departmentCode);

            AddToCalendar(from, to, departmentCode, shiftKey, absRequestAbsCode);

            var absRequest = new AbsenceRequestEntity
            {
                Key = Guid.NewGuid().ToString(),
                AbsenceCode = absRequestAbsCode,
                Department = absRequestDept,
                Start = from,
                End = to,
                Comment = comment,
                RequestStatus = new Status { Code = "unprocessed" },
                NumberOfAbsenceDays = GetNumberOfDays(from, to)
            };

            return Task.FromResult(new Result<AbsenceRequestEntity>(absRequest));
        }

        private int GetNumberOfDays(EventDateTime from, EventDateTime to)
        {
            var fromDT = (from.Date ?? from.DateTime)?.Date;
            var toDT = (to.Date ?? to.DateTime)?.Date;
            var days = toDT - fromDT;

            if (!days.HasValue)
                return 0;

            return days.Value.Days;
        }

        /// <summary>
        /// Updates an absence request
        /// </summary>
        /// <param name="requestKey">Request key</param>
        /// <param name="from">From date</param>
        /// <param name="to">To date</param>
        /// <param name="absenceCode">Absence code</param>
        /// <param name="departmentCode">Department code</param>
        /// <param name="shiftKey">Shift key</param>
        /// <param name="comment">Comment</param>
        /// <param name="childKey">Child key</param>
        /// <param name="absenceProperties">Absence properties</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Resultat for the updated absence request</returns>
        public Task<Result<AbsenceRequestEntity>> UpdateAbsenceRequestAsync(string requestKey, EventDateTime from, EventDateTime to, string absenceCode, string departmentCode, string shiftKey, string comment, string childKey, IEnumerable<AbsencePropertyValueEntity> absenceProperties, CancellationToken cancellationToken)
        {
            return null;
        }

        /// <summary>
        /// Deletes an absence request
        /// </summary>
        /// <param name="absenceRequestKey">Absence request key</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Resultat for the delete absence request</returns>
        public Task<Result<bool>> DeleteAbsenceRequestAsync(string absenceRequestKey, CancellationToken cancellationToken)
        {
            return false.ToTaskResult();
        }

        /// <summary>
        /// Get children
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Resultat for the children model</returns>
        public Task<Result<IEnumerable<ChildEntity>>> GetChildrenAsync(CancellationToken cancellationToken)
        {
            return _DemoDataService.Children.ToTaskResult();
        }

        #endregion

        private void AddToCalendar(EventDateTime from, EventDateTime to, string departmentCode, string shiftKey, AbsenceCodeEntity absenceCode)
        {
            var day     = (from?.DateTime ?? from?.Date.Value)?.Day;
            var dept    = _DemoDataService.Departments.FirstOrDefault(p => p.Code == departmentCode);
            _DemoDataService.Calendar[day!.Value] = new ScenarioCollection(_DemoDataService.Calendar[day.Value],
                                                                           new AbsenceRequestScenario(dept, absenceCode, from, to, shiftKey));
        }
    }
}
