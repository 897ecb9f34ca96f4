/*
 * Contract for absence features. It reads absence code groups, codes per department, departments,
 * children and requests in a date range. It also creates, updates and deletes absence requests,
 * and reports whether the absence request and absence property features are available. Every call
 * takes a cancellation token.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Core.Intervals;
using Galbemex.Wfm.LanreRix.Logic.Absence.Models;

namespace Galbemex.Wfm.LanreRix.Logic.Absence
{
    public interface IAbsenceService
    {
        Task<IEnumerable<AbsenceCodeGroupModel>> GetAbsenceCodeGroupsAsync(CancellationToken cancellationToken);

        Task<IEnumerable<AbsenceCodeModel>> GetAbsenceCodesAsync(string departmentCode, CancellationToken cancellationToken);

        Task<IEnumerable<AbsenceDepartmentModel>> GetAbsenceDepartmentsAsync(CancellationToken cancellationToken);

        /// <summary>
        /// count is optional, and null passes no limit on to the implementation.
        /// </summary>
        Task<IEnumerable<AbsenceRequestModel>> GetAbsenceRequestsAsync(DateTime fromDate, DateTime toDate, int? count, CancellationToken cancellationToken);

        /// <summary>
        /// Returns null when no request is found for the key.
        /// </summary>
        Task<AbsenceRequestModel?> GetAbsenceRequestAsync(string absenceRequestKey, CancellationToken cancellationToken);

        /// <summary>
        /// Nullable codes, shift key, comment and child key may be omitted; absenceProperties is
        /// required.
        /// </summary>
        Task<AbsenceRequestModel?> CreateAbsenceRequestAsync(Interval<DateTime> interval, bool isAllDayEvent, int numberOfAbsenceDays, string? absenceCodeCode, string? departmentCode, string? shiftKey, string? comment, string? childKey, IEnumerable<AbsencePropertyValueModel> absenceProperties, CancellationToken cancellationToken);

        /// <summary>
        /// selfServiceKey names the request to change. The remaining arguments mirror
        /// CreateAbsenceRequestAsync.
        /// </summary>
        Task<AbsenceRequestModel?> UpdateAbsenceRequestAsync(string selfServiceKey, Interval<DateTime> interval, bool isAllDayEvent, int numberOfAbsenceDays, string? absenceCodeCode, string? departmentCode, string? shiftKey, string? comment, string? childKey, IEnumerable<AbsencePropertyValueModel> absenceProperties, CancellationToken cancellationToken);

        Task<IEnumerable<ChildModel>> GetChildrenAsync(CancellationToken cancellationToken);

        Task<bool> DeleteAbsenceRequestAsync(string absenceRequestKey, CancellationToken cancellationToken);

        Task<bool> IsAbsencePropertiesAvailable(CancellationToken cancellationToken);

        Task<bool> IsAbsenceRequestAvailable(CancellationToken cancellationToken);
    }
}
