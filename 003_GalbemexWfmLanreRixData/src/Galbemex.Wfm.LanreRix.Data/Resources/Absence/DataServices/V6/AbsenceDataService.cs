/*
 * Pins the absence data service to API version "v6" for every inherited path. It adds creating and
 * updating self-service absence requests and listing children. Create posts and update puts one
 * anonymous body to the selfservices path, and the update also adds the request key to that path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using LanguageExt.Common;

using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;
using Galbemex.Wfm.LanreRix.Data.Resources.Absence.Entities;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Absence.DataServices.V6;

public sealed class AbsenceDataService : AbsenceDataServiceBase, IAbsenceDataService
{
    public AbsenceDataService(IAppDataServiceFactory dataServiceFactory)
       : base(dataServiceFactory)
    {
    }

	/// <summary>
	/// Every path built here and in AbsenceDataServiceBase starts with /api/v6.
	/// </summary>
	protected override string Version { get => "v6"; }

    /// <summary>
    /// absenceProperties is copied into a List while the body is built, so a null sequence makes
    /// ToList throw ArgumentNullException before PostAsync is called.
    /// </summary>
    public Task<Result<AbsenceRequestEntity>> CreateAbsenceRequestAsync
        (EventDateTime from, EventDateTime to, int numberOfAbsenceDays, string absenceCode,
         string departmentCode, string shiftKey, string comment, string childKey,
         IEnumerable<AbsencePropertyValueEntity> absenceProperties,
         CancellationToken cancellationToken)
    {
        return PostAsync<AbsenceRequestEntity>(
		 $"/api/{Version}/absences/selfservices",
		 cancellationToken,
		 new
		 {
			 absenceCode,
			 departmentCode,
			 shiftKey,
			 numberOfAbsenceDays,
			 from,
			 to,
			 comment,
			 childKey,
			 absenceProperties = absenceProperties.ToList()
		 });
    }

    /// <summary>
    /// Unlike create, the body has no numberOfAbsenceDays, and the key picks the request through
    /// the path, as in /api/v6/absences/selfservices/{requestKey}.
    /// </summary>
    public Task<Result<AbsenceRequestEntity>> UpdateAbsenceRequestAsync
        (string requestKey, EventDateTime from, EventDateTime to, string absenceCode,
         string departmentCode, string shiftKey, string comment, string childKey,
         IEnumerable<AbsencePropertyValueEntity> absenceProperties,
         CancellationToken cancellationToken)
    {
        return PutAsync<AbsenceRequestEntity>(
		 $"/api/{Version}/absences/selfservices/{requestKey}",
		 cancellationToken,
		 new
		 {
			 absenceCode,
			 departmentCode,
			 shiftKey,
			 from,
			 to,
			 comment,
			 childKey,
			 absenceProperties = absenceProperties.ToList()
		 });
    }

	/// <summary>
	/// Lists children from the absences/children path, sending no extra values.
	/// </summary>
	public Task<Result<IEnumerable<ChildEntity>>> GetChildrenAsync(CancellationToken cancellationToken)
	{
		return GetAsync<IEnumerable<ChildEntity>>(
		 $"/api/{Version}/absences/children/",
		 cancellationToken);
	}
}
