/*
 * Request logic shared by the demo and V1 services. Each call goes to the data service, and its
 * result is mapped to models through the injected factories. The inherited HandleResult unwraps
 * that result, and for the request list it also receives an empty array. Availability is
 * hard-wired to true here, because RequestsServiceFactory already decides whether a requests
 * service exists at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Data.Resources.Requests.DataServices.V1;
using Galbemex.Wfm.LanreRix.Data.Resources.Requests.Entities.V1;
using Galbemex.Wfm.LanreRix.Logic.Common;
using Galbemex.Wfm.LanreRix.Logic.Requests.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Requests;

public abstract class RequestsServiceBase : RestServiceBase
{
    private readonly IRequestsDataService _RequestsDataService;
    private readonly IModelFactory<RequestEntity, RequestModel> _RequestModelFactory;
    private readonly IModelFactory<RequestMessageLogEntity, RequestMessageLogModel> _RequestMessageLogModelFactory;

    protected RequestsServiceBase(IRequestsDataService requestsDataService, IModelFactory<RequestEntity, RequestModel> requestModelFactory, IModelFactory<RequestMessageLogEntity, RequestMessageLogModel> requestMessageLogModelFactory)
    {
        _RequestsDataService = requestsDataService ?? throw new ArgumentNullException(nameof(requestsDataService));
        _RequestModelFactory = requestModelFactory ?? throw new ArgumentNullException(nameof(requestModelFactory));
        _RequestMessageLogModelFactory = requestMessageLogModelFactory ?? throw new ArgumentNullException(nameof(requestMessageLogModelFactory));
    }

    public async Task<IEnumerable<RequestModel>> GetRequestsAsync(DateTime fromDate, DateTime toDate, CancellationToken cancellationToken)
    {
        var result = await _RequestsDataService.GetRequests(fromDate, toDate, cancellationToken);

        return HandleResult(result, _RequestModelFactory.CreateModels, Array.Empty<RequestModel>());
    }

    public async Task<RequestMessageLogModel?> GetRequestMessageLogAsync(string requestKey, CancellationToken cancellationToken)
    {
        var result = await _RequestsDataService.GetRequestMessageLog(requestKey, cancellationToken);

        // The single log entity is wrapped in a one-element array so the collection-based factory
        // can be reused, then unwrapped with FirstOrDefault. Unlike the request list, no fallback
        // value is passed here.
        return HandleResult(result, value => _RequestMessageLogModelFactory.CreateModels(new[] { value }).FirstOrDefault());
    }

    public Task MarkRequestsAsReadAsync(IEnumerable<string> requestKeys, CancellationToken cancellationToken)
    {
        // The keys go to the data service as one batch, and nothing is mapped back.
        return _RequestsDataService.MarkRequestAsRead(requestKeys, cancellationToken);
    }

    public Task<bool> IsRequestsAvailable(CancellationToken cancellationToken)
    {
        // Always true and never touches the data service; the factory's choice is the real check.
        return Task.FromResult(true);
    }
}
