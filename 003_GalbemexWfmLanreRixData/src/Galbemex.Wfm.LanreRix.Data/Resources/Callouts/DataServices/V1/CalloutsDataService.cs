/*
 * Version 1 client for callout self-service requests: each method builds a path under
 * api/v1/callouts/selfservices and passes it to an AppDataServiceBase helper that returns a
 * LanguageExt Result, with records addressed by id.
 */
using LanguageExt.Common;
using System;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Data.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;
using Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V1;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Callouts.DataServices.V1;

public sealed class CalloutsDataService(IAppDataServiceFactory dataServiceFactory) : AppDataServiceBase(dataServiceFactory), ICalloutsDataService
{
    public Task<Result<CalloutEntity>> GetCalloutRequest(string selfServiceId, CancellationToken cancellationToken)
    {
        return GetAsync<CalloutEntity>($"api/v1/callouts/selfservices/{selfServiceId}", cancellationToken);
    }

    /// <summary>
    /// Create posts to the collection path with no id; the member names of the anonymous object
    /// (departmentCode, dayDataId, fromTime, toTime, comment) are the field names handed to
    /// PostAsync.
    /// </summary>
    public Task<Result<CalloutEntity>> CreateCalloutRequest(string departmentCode, int dayDataId, DateTime fromTime, DateTime toTime, string comment, CancellationToken cancellationToken)
    {
        return PostAsync<CalloutEntity>(
            $"api/v1/callouts/selfservices",
            cancellationToken,
            new
            {
                departmentCode = departmentCode,
                dayDataId = dayDataId,
                fromTime = fromTime,
                toTime = toTime,
                comment = comment
            });
    }

    /// <summary>
    /// Edit takes the id as int while Get and Delete take a string; interpolation gives the same
    /// path form either way, e.g. 42 gives api/v1/callouts/selfservices/42.
    /// </summary>
    public Task<Result<CalloutEntity>> EditCalloutRequest(int selfServiceId, string departmentCode, int dayDataId, DateTime fromTime, DateTime toTime, string comment, CancellationToken cancellationToken)
    {
        return PutAsync<CalloutEntity>(
            $"api/v1/callouts/selfservices/{selfServiceId}",
            cancellationToken,
            new
            {
                departmentCode = departmentCode,
                dayDataId = dayDataId,
                fromTime = fromTime,
                toTime = toTime,
                comment = comment
            }
        );
    }

    /// <summary>
    /// The id goes both into the path and into the extra argument of DeleteAsync.
    /// </summary>
    public Task<Result<string>> DeleteCalloutRequest(string selfServiceId, CancellationToken cancellationToken)
    {
        return DeleteAsync<string>($"api/v1/callouts/selfservices/{selfServiceId}", cancellationToken, selfServiceId);
    }

}
