/*
 * Version 2.1 of the callout client, under api/v2.1: it extends the V2 key-based create and edit
 * with an overtimeCodeKey field and adds a lookup of reason codes for a department and overtime
 * code. Get, create and edit carry the Async suffix, while delete does not.
 */
using System;
using LanguageExt.Common;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Data.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;
using Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V2._1;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Callouts.DataServices.V2._1;

public sealed class CalloutsDataService(IAppDataServiceFactory dataServiceFactory) : AppDataServiceBase(dataServiceFactory), ICalloutsDataService
{
    public Task<Result<CalloutEntity>> GetCalloutRequestAsync(string selfServiceKey, CancellationToken cancellationToken)
    {
        return GetAsync<CalloutEntity>($"api/v2.1/callouts/selfservices/{selfServiceKey}", cancellationToken);
    }

    /// <summary>
    /// The overtimeCodeKey is sent alongside the V2 fields; a null key is still passed to PostAsync
    /// as a member of the payload object.
    /// </summary>
    public Task<Result<CalloutEntity>> CreateCalloutRequestAsync(string departmentCode, string dayDataKey, DateTime fromTime, DateTime toTime, string comment, string overtimeCodeKey, CancellationToken cancellationToken)
    {
        return PostAsync<CalloutEntity>(
            $"api/v2.1/callouts/selfservices",
            cancellationToken,
            new
            {
                departmentCode = departmentCode,
                dayDataKey = dayDataKey,
                fromTime = fromTime,
                toTime = toTime,
                comment = comment,
                overtimeCodeKey = overtimeCodeKey
            });
    }

    /// <summary>
    /// Edit sends the same six fields as create, but to the record's own path rather than the
    /// collection path.
    /// </summary>
    public Task<Result<CalloutEntity>> EditCalloutRequestAsync(string selfServiceKey, string departmentCode, string dayDataKey, DateTime fromTime, DateTime toTime, string comment, string overtimeCodeKey, CancellationToken cancellationToken)
    {
        return PutAsync<CalloutEntity>(
            $"api/v2.1/callouts/selfservices/{selfServiceKey}",
            cancellationToken,
            new
            {
                departmentCode = departmentCode,
                dayDataKey = dayDataKey,
                fromTime = fromTime,
                toTime = toTime,
                comment = comment,
                overtimeCodeKey = overtimeCodeKey
            });
    }

    /// <summary>
    /// The key is sent both in the path and as the extra argument to DeleteAsync.
    /// </summary>
    public Task<Result<string>> DeleteCalloutRequest(string selfServiceId, CancellationToken cancellationToken)
    {
        return DeleteAsync<string>($"api/v2.1/callouts/selfservices/{selfServiceId}", cancellationToken, selfServiceId);
    }

    /// <summary>
    /// Reads the reason codes for a department and overtime code; the two values travel in an
    /// object passed to GetAsync rather than in the path, and the path segment here is written
    /// Callouts with a capital C.
    /// </summary>
    public Task<Result<IEnumerable<ReasonCodeEntity>>> GetReasonCodesAsync(string departmentCode, string overtimeCodeKey, CancellationToken cancellationToken)
    {
        return GetAsync<IEnumerable<ReasonCodeEntity>>(
            $"api/v2.1/Callouts/reasoncodes",
            cancellationToken,
            new
            {
                departmentCode = departmentCode,
                overtimeCodeKey = overtimeCodeKey
            }
        );
    }
}
