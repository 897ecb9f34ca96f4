/*
 * The shared requests contract: list requests in a date range, fetch one request's message log as
 * a nullable result, mark several requests as read in one call, and check availability.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.Requests.Models;

namespace Galbemex.Wfm.LanreRix.Logic.Requests;

public interface IRequestsService
{
    Task<IEnumerable<RequestModel>> GetRequestsAsync(DateTime fromDate, DateTime toDate, CancellationToken cancellationToken);

    Task<RequestMessageLogModel?> GetRequestMessageLogAsync(string requestKey, CancellationToken cancellationToken);

    Task MarkRequestsAsReadAsync(IEnumerable<string> requestKeys, CancellationToken cancellationToken);

    Task<bool> IsRequestsAvailable(CancellationToken cancellationToken);
}
