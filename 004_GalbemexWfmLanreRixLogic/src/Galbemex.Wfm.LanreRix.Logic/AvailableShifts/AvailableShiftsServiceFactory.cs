/*
 * Picks which available-shifts service a caller gets. In demo state, Create returns the demo
 * service without touching the API. Otherwise it asks the API resource service, one awaited call
 * at a time, whether each versioned resource exists: V3.1 first, then V2.1, V2 and V1. It returns
 * the service for the first match. If none is available it returns null, so callers must check the
 * result.
 */
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;
using V1 = Galbemex.Wfm.LanreRix.Logic.AvailableShifts.V1;
using V2 = Galbemex.Wfm.LanreRix.Logic.AvailableShifts.V2;
using V21 = Galbemex.Wfm.LanreRix.Logic.AvailableShifts.V2._1;
using V31 = Galbemex.Wfm.LanreRix.Logic.AvailableShifts.V3._1;

namespace Galbemex.Wfm.LanreRix.Logic.AvailableShifts;

internal sealed class AvailableShiftsServiceFactory : IAvailableShiftsServiceFactory
{
    private readonly IAppStates _AppStates;
    private readonly IApiResourceService _ApiResourceService;
    private readonly Demo.IAvailableShiftsService _Demo;
    private readonly V1.IAvailableShiftsService _V1;
    private readonly V2.IAvailableShiftsService _V2;
    private readonly V21.IAvailableShiftsService _V21;
    private readonly V31.IAvailableShiftsService _V31;

    /// <summary>
    /// Every dependency is required. A null one throws ArgumentNullException here, at construction,
    /// instead of failing later inside Create.
    /// </summary>
    public AvailableShiftsServiceFactory(
        IAppStates appStates,
        IApiResourceService apiResourceService,
        Demo.IAvailableShiftsService demo,
        V1.IAvailableShiftsService v1,
        V2.IAvailableShiftsService v2,
        V21.IAvailableShiftsService v21,
        V31.IAvailableShiftsService v31)
    {
        _AppStates = appStates ?? throw new ArgumentNullException(nameof(appStates));
        _ApiResourceService = apiResourceService ?? throw new ArgumentNullException(nameof(apiResourceService));
        _Demo = demo ?? throw new ArgumentNullException(nameof(demo));
        _V1 = v1 ?? throw new ArgumentNullException(nameof(v1));
        _V2 = v2 ?? throw new ArgumentNullException(nameof(v2));
        _V21 = v21 ?? throw new ArgumentNullException(nameof(v21));
        _V31 = v31 ?? throw new ArgumentNullException(nameof(v31));
    }

    public async Task<IAvailableShiftsService> Create(CancellationToken cancellationToken)
    {
        // Demo state skips all resource checks, so demo mode needs no API access.
        if (_AppStates.CurrentState == AppState.Demo)
        {
            return _Demo;
        }


        // The order of these checks sets the preference. If both V3.1 and V1 are available, V3.1
        // wins and the V1 resource is never queried.
        if (await _ApiResourceService.IsResourceAvailable<Services.ApiResources.Resources.AvailableShiftsV31>(cancellationToken))
        {
            return _V31;
        }

        if (await _ApiResourceService.IsResourceAvailable<Services.ApiResources.Resources.AvailableShiftsV21>(cancellationToken))
        {
            return _V21;
        }

        if (await _ApiResourceService.IsResourceAvailable<Services.ApiResources.Resources.AvailableShiftsV2>(cancellationToken))
        {
            return _V2;
        }

        if (await _ApiResourceService.IsResourceAvailable<Services.ApiResources.Resources.AvailableShiftsV1>(cancellationToken))
        {
            return _V1;
        }

        // Reached only when all four checks report the resource as unavailable. No exception is
        // raised.
        return null;
    }
}
