/*
 * Issues version-prefixed REST calls for absence data: code groups, absence codes, departments,
 * and a user's absence requests, including deleting one. Each method builds a path from the
 * Version value a subclass supplies. It hands that path, the cancellation token and any extra
 * values to the GetAsync or DeleteAsync helpers inherited from AppDataServiceBase. The helper's
 * task is returned directly, without awaiting it or inspecting the Result.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using LanguageExt.Common;

using Galbemex.Wfm.LanreRix.Data.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;
using Galbemex.Wfm.LanreRix.Data.Resources.Absence.Entities;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Absence.DataServices;

/// <summary>
/// Base class that contains methods that are available for all versions of self-service data services.
/// </summary>
public abstract class AbsenceDataServiceBase : AppDataServiceBase
{
    /// <summary>
    /// Gets the version currently used when using REST API endpoints.
    /// </summary>
    protected abstract string Version { get; }

    /// <summary>
    /// Passes the factory straight to AppDataServiceBase; besides the Version a subclass defines,
    /// this class keeps no state of its own.
    /// </summary>
    protected AbsenceDataServiceBase(IAppDataServiceFactory dataServiceFactory)
        : base(dataServiceFactory)
    {
    }

    /// <summary>
    /// With Version "v6" the request goes to /api/v6/absences/absenceCodeGroups.
    /// </summary>
    public Task<Result<IEnumerable<AbsenceCodeGroupEntity>>> GetAbsenceCodeGroupsAsync(CancellationToken cancellationToken)
    {
        return GetAsync<IEnumerable<AbsenceCodeGroupEntity>>(
            $"/api/{Version}/absences/absenceCodeGroups",
           cancellationToken);
    }

    /// <summary>
    /// The group goes into the path and the department code travels as the extra anonymous object,
    /// so group "X" with version "v6" gives /api/v6/absences/absenceCodeGroups/X/absenceCodes.
    /// </summary>
    public Task<Result<IEnumerable<AbsenceCodeEntity>>> GetAbsenceCodesAsync(string absenceCodeGroup, string departmentCode, CancellationToken cancellationToken)
    {
        return GetAsync<IEnumerable<AbsenceCodeEntity>>(
            $"/api/{Version}/absences/absenceCodeGroups/{absenceCodeGroup}/absenceCodes",
            cancellationToken,
            new { departmentCode });
    }

    /// <summary>
    /// Overload without a group: it sends the same anonymous department value, but the path covers
    /// absence codes across all groups.
    /// </summary>
    public Task<Result<IEnumerable<AbsenceCodeEntity>>> GetAbsenceCodesAsync(string departmentCode, CancellationToken cancellationToken)
    {
        return GetAsync<IEnumerable<AbsenceCodeEntity>>(
            $"/api/{Version}/absences/absenceCodes",
            cancellationToken,
            new { departmentCode });
    }

	/// <summary>
	/// Fetches a single code by putting absenceCode into the path; no department code is sent.
	/// </summary>
	public Task<Result<AbsenceCodeEntity>> GetAbsenceCodeAsync(string absenceCode, CancellationToken cancellationToken)
	{
		return GetAsync<AbsenceCodeEntity>(
			$"/api/{Version}/absences/absenceCodes/{absenceCode}",
			cancellationToken);
	}

	public Task<Result<IEnumerable<SelfServiceDepartment>>> GetAbsenceDepartmentsAsync(CancellationToken cancellationToken)
    {
        return GetAsync<IEnumerable<SelfServiceDepartment>>(
            $"/api/{Version}/absences/departments",
            cancellationToken);
    }

    /// <summary>
    /// fromDate, toDate and count go together as one anonymous object, and the nullable count is
    /// passed as-is when no limit is given.
    /// </summary>
    public Task<Result<IEnumerable<AbsenceRequestEntity>>> GetAbsenceRequestsAsync(DateTime fromDate, DateTime toDate, int? count, CancellationToken cancellationToken)
    {
        return GetAsync<IEnumerable<AbsenceRequestEntity>>(
            $"/api/{Version}/absences/selfservices",
           cancellationToken,
            new
            {
                fromDate,
                toDate,
                count
            });
    }

    /// <summary>
    /// Reads one request by key; DeleteAbsenceRequestAsync below targets the same path with a
    /// delete instead of a get.
    /// </summary>
    public Task<Result<AbsenceRequestEntity>> GetAbsenceRequestAsync(string absenceRequestKey, CancellationToken cancellationToken)
    {
        return GetAsync<AbsenceRequestEntity>(
            $"/api/{Version}/absences/selfservices/{absenceRequestKey}",
            cancellationToken);
    }

    /// <summary>
    /// The bool type argument tells DeleteAsync what type the returned Result carries.
    /// </summary>
    public Task<Result<bool>> DeleteAbsenceRequestAsync(string absenceRequestKey, CancellationToken cancellationToken)
    {
        return DeleteAsync<bool>(
            $"/api/{Version}/absences/selfservices/{absenceRequestKey}",
            cancellationToken);
    }
}
