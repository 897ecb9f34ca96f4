/*
 * Declares the data-access contract for callout requests: fetching, creating, editing and deleting
 * a single request, and listing reason codes for a department and overtime code. Every call is
 * asynchronous, takes a cancellation token and wraps its outcome in a LanguageExt Result, so
 * callers read success or failure from the returned value.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanguageExt.Common;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Callouts.DataServices.V2._1;

public interface ICalloutsDataService
{
    Task<Result<Entities.V2._1.CalloutEntity>> GetCalloutRequestAsync(string selfServiceKey, CancellationToken cancellationToken);

    Task<Result<Entities.V2._1.CalloutEntity>> CreateCalloutRequestAsync(
        string departmentCode,
        string dayDataKey,
        DateTime fromTime,
        DateTime toTime,
        string comment,
        string overtimeCodeKey,
        CancellationToken cancellationToken);

    /// <summary>
    /// Takes the same self-service key that GetCalloutRequestAsync and DeleteCalloutRequest use,
    /// followed by the same fields as CreateCalloutRequestAsync.
    /// </summary>
    Task<Result<Entities.V2._1.CalloutEntity>> EditCalloutRequestAsync(
        string selfServiceKey,
        string departmentCode,
        string dayDatakey,
        DateTime fromTime,
        DateTime toTime,
        string comment,
        string overtimeCodeKey,
        CancellationToken cancellationToken);

    Task<Result<string>> DeleteCalloutRequest(
        string selfServiceKey,
        CancellationToken cancellationToken);
        
        
    Task<Result<IEnumerable<Entities.V2._1.ReasonCodeEntity>>> GetReasonCodesAsync(string departmentCode, string overtimeCodeKey, CancellationToken cancellationToken);

}
