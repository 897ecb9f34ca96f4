/*
 * Decides which requests service to hand out. In the Demo app state it returns the demo service;
 * otherwise it returns the V1 service if the API resource service reports RequestsV1 as available.
 * When neither holds, it returns null, which RequestsService treats as no service and answers with
 * empty or false results.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;

namespace Galbemex.Wfm.LanreRix.Logic.Requests.Factories;

public sealed class RequestsServiceFactory : IRequestsServiceFactory
{
    private readonly IAppStates _AppStates;
    private readonly IApiResourceService _ApiResourceService;
    private readonly Demo.IRequestsService _Demo;
    private readonly V1.IRequestsService _V1;

    public RequestsServiceFactory(IAppStates appStates, IApiResourceService apiResourceService, Demo.IRequestsService demo, V1.IRequestsService v1)
    {
        _AppStates = appStates ?? throw new ArgumentNullException(nameof(appStates));
        _ApiResourceService = apiResourceService ?? throw new ArgumentNullException(nameof(apiResourceService));
        _Demo = demo ?? throw new ArgumentNullException(nameof(demo));
        _V1 = v1 ?? throw new ArgumentNullException(nameof(v1));
    }

    public async Task<IRequestsService> Create(CancellationToken cancellationToken)
    {
        // Demo state is checked first, so in demo the API resource service is never queried.
        if (_AppStates.CurrentState == AppState.Demo)
        {
            return _Demo;
        }

        if (await _ApiResourceService.IsResourceAvailable<RequestsV1>(cancellationToken))
        {
            return _V1;
        }

        return null!;
    }
}
