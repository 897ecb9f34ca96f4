/*
 * Version 2 of the callout self-service client, with the same four operations as V1 but with
 * records and day data addressed by string keys (selfServiceKey, dayDataKey) under api/v2 instead
 * of numeric ids.
 */
using LanguageExt.Common;
using System;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Data.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;
using Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V2;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Callouts.DataServices.V2;

public sealed class CalloutsDataService(IAppDataServiceFactory dataServiceFactory) : AppDataServiceBase(dataServiceFactory), ICalloutsDataService
{
    public Task<Result<CalloutEntity>> GetCalloutRequest(string selfServiceKey, CancellationToken cancellationToken)
    {
        return GetAsync<CalloutEntity>($"api/v2/callouts/selfservices/{selfServiceKey}", cancellationToken);
    }

    /// <summary>
    /// The payload carries dayDataKey in place of V1's dayDataId; the field name is the anonymous
    /// member name on the left, so renaming only the parameter does not change what is sent.
    /// </summary>
    public Task<Result<CalloutEntity>> CreateCalloutRequest(string departmentCode, string dayDataKey, DateTime fromTime, DateTime toTime, string comment, CancellationToken cancellationToken)
    {
        return PostAsync<CalloutEntity>(
            $"api/v2/callouts/selfservices",
                cancellationToken,
                new
                {
                    departmentCode = departmentCode,
                    dayDataKey = dayDataKey,
                    fromTime = fromTime,
                    toTime = toTime,
                    comment = comment
                });
    }

    /// <summary>
    /// Edit sends the full set of fields to the record's own path, e.g. key abc gives
    /// api/v2/callouts/selfservices/abc, not just the fields that changed.
    /// </summary>
    public Task<Result<CalloutEntity>> EditCalloutRequest(string selfServiceKey, string departmentCode, string dayDataKey, DateTime fromTime, DateTime toTime, string comment, CancellationToken cancellationToken)
    {
        return PutAsync<CalloutEntity>(
            $"api/v2/callouts/selfservices/{selfServiceKey}",
            cancellationToken,
            new
            {
                departmentCode = departmentCode,
                dayDataKey = dayDataKey,
                fromTime = fromTime,
                toTime = toTime,
                comment = comment
            }
        );
    }

    /// <summary>
    /// The parameter is named selfServiceId, but it carries the same key as the other methods and
    /// is sent both in the path and to DeleteAsync.
    /// </summary>
    public Task<Result<string>> DeleteCalloutRequest(string selfServiceId, CancellationToken cancellationToken)
    {
        return DeleteAsync<string>($"api/v2/callouts/selfservices/{selfServiceId}", cancellationToken, selfServiceId);
    }

}
