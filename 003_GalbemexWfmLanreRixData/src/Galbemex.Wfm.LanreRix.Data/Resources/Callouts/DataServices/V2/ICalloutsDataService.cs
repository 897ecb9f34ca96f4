/*
 * Second version of the callout contract, with the same four operations as the first. The
 * self-service and day data identifiers for get, create and edit are string keys instead of ints,
 * and results carry the V2 callout entity.
 */
using LanguageExt.Common;
using System;
using System.Threading.Tasks;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Callouts.DataServices.V2;

public interface ICalloutsDataService
{
    public Task<Result<Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V2.CalloutEntity>> GetCalloutRequest(
        string selfServiceKey, CancellationToken cancellationToken);

    public Task<Result<Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V2.CalloutEntity>> CreateCalloutRequest(
        string departmentCode,
        string dayDataKey,
        DateTime fromTime,
        DateTime toTime,
        string comment,
        CancellationToken cancellationToken);

    public Task<Result<Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V2.CalloutEntity>> EditCalloutRequest(
        string selfServiceKey,
        string departmentCode,
        string dayDatakey,
        DateTime fromTime,
        DateTime toTime,
        string comment,
        CancellationToken cancellationToken);

    /// <summary>
    /// Deletion takes the same string identifier as the first version and yields a Result of string
    /// rather than an entity.
    /// </summary>
    public Task<Result<string>> DeleteCalloutRequest(
        string selfServiceId,
        CancellationToken cancellationToken);
}
