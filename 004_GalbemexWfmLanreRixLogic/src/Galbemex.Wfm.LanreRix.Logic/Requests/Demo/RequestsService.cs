/*
 * The demo requests service. All of its behaviour comes from RequestsServiceBase, given the Demo
 * namespace's IRequestsDataService and the two model factories. It is exposed under the Demo
 * interface so that RequestsServiceFactory can inject and return it in demo state.
 */
using Galbemex.Wfm.LanreRix.Data.Resources.Requests.DataServices.Demo;
using Galbemex.Wfm.LanreRix.Data.Resources.Requests.Entities.V1;
using Galbemex.Wfm.LanreRix.Logic.Requests.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Requests.Demo;

public sealed class RequestsService : RequestsServiceBase, IRequestsService
{
    public RequestsService(IRequestsDataService requestsDataService,
        IModelFactory<RequestEntity, RequestModel> requestModelFactory,
        IModelFactory<RequestMessageLogEntity, RequestMessageLogModel> requestMessageLogModelFactory)
        : base(requestsDataService, requestModelFactory, requestMessageLogModelFactory)
    {
    }
}
