/*
 * A facade for requests that asks the factory for a concrete service on every call and forwards
 * the call to it. A null from the factory means there is no requests service, and each method then
 * returns a neutral result: an empty list, a null log, no action when marking as read, or false
 * for availability. Because the factory runs every time, the choice of service is made afresh on
 * each call.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.Requests.Factories;
using Galbemex.Wfm.LanreRix.Logic.Requests.Models;

namespace Galbemex.Wfm.LanreRix.Logic.Requests;

public sealed class RequestsService : IRestRequestsService
{
    private readonly IRequestsServiceFactory _RequestsServiceFactory;

    public RequestsService(IRequestsServiceFactory requestsServiceFactory)
    {
        _RequestsServiceFactory = requestsServiceFactory ?? throw new ArgumentNullException(nameof(requestsServiceFactory));
    }

    public async Task<IEnumerable<RequestModel>> GetRequestsAsync(DateTime fromDate, DateTime toDate, CancellationToken cancellationToken)
    {
        var requestsService = await _RequestsServiceFactory.Create(cancellationToken);
        return requestsService is null ? Array.Empty<RequestModel>() : await requestsService.GetRequestsAsync(fromDate, toDate, cancellationToken);
    }

    public async Task<RequestMessageLogModel?> GetRequestMessageLogAsync(string requestKey, CancellationToken cancellationToken)
    {
        var requestsService = await _RequestsServiceFactory.Create(cancellationToken);
        return requestsService is null ? null : await requestsService.GetRequestMessageLogAsync(requestKey, cancellationToken);
    }

    public async Task MarkRequestsAsReadAsync(IEnumerable<string> requestKeys, CancellationToken cancellationToken)
    {
        var requestsService = await _RequestsServiceFactory.Create(cancellationToken);
        // Without a service, marking as read does nothing, and the caller gets no signal that
        // nothing happened.
        if (requestsService is not null)
        {
            await requestsService.MarkRequestsAsReadAsync(requestKeys, cancellationToken);
        }
    }

    public async Task<bool> IsRequestsAvailable(CancellationToken cancellationToken)
    {
        var requestsService = await _RequestsServiceFactory.Create(cancellationToken);
        // The && short-circuits, so the inner availability check runs only when a service exists.
        return requestsService is not null && await requestsService.IsRequestsAvailable(cancellationToken);
    }
}
