/*
 * Chooses which availability implementation to use: demo mode wins outright, otherwise the V1
 * service is returned only when the API resource service reports the AvailabilityV1 resource as
 * available, and null otherwise. Both implementations are injected up front, so Create only
 * selects and never builds, and the same instances are handed out on every call.
 */
using Galbemex.Wfm.LanreRix.Logic.Availability.V1;
using Galbemex.Wfm.LanreRix.Logic.Availability.Demo;
using Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;
using Galbemex.Wfm.LanreRix.ServiceLayer;

namespace Galbemex.Wfm.LanreRix.Logic.Availability.Factories;

public sealed class AvailabilityServiceFactory : IAvailabilityServiceFactory
{
    private readonly IAppStates _AppStates;
    private readonly IApiResourceService _ApiResourceService;
    private readonly Demo.IAvailabilityService _Demo;
    private readonly V1.IAvailabilityService _V1;

    public AvailabilityServiceFactory(
        IAppStates appStates, 
        IApiResourceService apiResourceService,
        Demo.IAvailabilityService demo,
        V1.IAvailabilityService v1)
    {
        _AppStates = appStates ?? throw new ArgumentNullException(nameof(appStates));
        _ApiResourceService = apiResourceService ?? throw new ArgumentNullException(nameof(apiResourceService));
        _Demo = demo ?? throw new ArgumentNullException(nameof(demo));
        _V1 = v1 ?? throw new ArgumentNullException(nameof(v1));
    }

    public async Task<IAvailabilityService> Create(CancellationToken cancellationToken)
    {
        // Check app state, demo if demo mode
        if (_AppStates.CurrentState == AppState.Demo)
        {
            return _Demo;
        }

        // Check api resource service for apiResource, return based on result
        var apiResourceExists = await _ApiResourceService.IsResourceAvailable<AvailabilityV1>(cancellationToken);
        if (apiResourceExists)
        {
            // available
            return _V1;
        }
        
        // Null means no implementation applies; AvailabilityService turns it into a null list, a
        // skipped registration or false.
        return null;
        
    }
}
