/*
 * Reads and writes availability through the shared HTTP data-service base, using the
 * api/v1/Availability route for a ranged GET and for a POST of registrations.
 */
using LanguageExt.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Data.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;
using Galbemex.Wfm.LanreRix.Data.Resources.Availability.Entities.V1;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Availability.DataServices.V1;

public sealed class AvailabilityDataService  : AppDataServiceBase, IAvailabilityDataService
{
	public AvailabilityDataService(IAppDataServiceFactory dataServiceFactory)
		: base(dataServiceFactory)
	{

	}
	public Task<Result<IEnumerable<AvailabilityEntity>>> GetAvailabilities(DateTime fromDate, DateTime toDate, CancellationToken cancellationToken)
	{
		// Only the date parts are sent, so any time of day on either bound is dropped before the
		// request.
		var queryParametrs = new
		{
			startDate = fromDate.Date,
			endDate = toDate.Date
		};

		return this.GetAsync<IEnumerable<AvailabilityEntity>>("api/v1/Availability", cancellationToken, queryParametrs);
	}

	public Task RegisterAvailabilityAsync(IEnumerable<AvailabilityRequestEntity> availabilityRegistrations)
	{
		// The sequence is materialised into a list once before posting. The call cannot be
		// cancelled because CancellationToken.None is passed.
		var registrations = availabilityRegistrations.ToList();
		return this.PostAsync<List<AvailabilityRequestEntity>>("api/v1/Availability", System.Threading.CancellationToken.None, registrations);
	}
}
