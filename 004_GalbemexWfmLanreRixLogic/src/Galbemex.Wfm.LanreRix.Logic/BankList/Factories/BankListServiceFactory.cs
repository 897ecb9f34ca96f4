/*
 * Chooses which bank-list implementation serves the current session. Demo mode always wins.
 * Otherwise the API resource service is asked whether the V2.1, V2 and V1 bank resources exist,
 * newest first, and the first available one is returned. All four implementations are injected up
 * front and held, so Create only selects among existing instances. A null result means that no
 * version is available.
 */
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.BankList.Demo;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;
using Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources;

using V1_BankListService = Galbemex.Wfm.LanreRix.Logic.BankList.V1.IBankListService;
using V2_BankListService = Galbemex.Wfm.LanreRix.Logic.BankList.V2.IBankListService;
using V21_BankListService = Galbemex.Wfm.LanreRix.Logic.BankList.V2._1.IBankListService;
using Demo_BankListService = Galbemex.Wfm.LanreRix.Logic.BankList.Demo.IBankListService;

namespace Galbemex.Wfm.LanreRix.Logic.BankList.Factories;

internal sealed class BankListServiceFactory : IBankListServiceFactory
{
    private readonly IAppStates _AppStates;
    private readonly IApiResourceService _ApiResourceService;
    private readonly Demo_BankListService _Demo;
    private readonly V1_BankListService _V1;
    private readonly V2_BankListService _V2;
    private readonly V21_BankListService _V21;

    public BankListServiceFactory(IAppStates appStates, IApiResourceService apiResourceService, Demo_BankListService demo, V1_BankListService v1, V2_BankListService v2, V21_BankListService v21)
    {
        _AppStates = appStates ?? throw new ArgumentNullException(nameof(appStates));
        _ApiResourceService = apiResourceService ?? throw new ArgumentNullException(nameof(apiResourceService));
        _Demo = demo ?? throw new ArgumentNullException(nameof(demo));
        _V1 = v1 ?? throw new ArgumentNullException(nameof(v1));
        _V2 = v2 ?? throw new ArgumentNullException(nameof(v2));
        _V21 = v21 ?? throw new ArgumentNullException(nameof(v21));
    }

    /// <summary>
    /// Checks run one at a time and stop at the first match. With V2 and V1 available but not V2.1,
    /// two checks are made and the V2 service is returned. In demo mode no API check runs at all.
    /// </summary>
    public async Task<IBankListService?> Create(CancellationToken cancellationToken)
    {
        if (_AppStates.CurrentState == AppState.Demo)
            return _Demo;

        if (await _ApiResourceService.IsResourceAvailable<BanksV21>(cancellationToken))
            return _V21;

        if (await _ApiResourceService.IsResourceAvailable<BanksV2>(cancellationToken))
            return _V2;

        if (await _ApiResourceService.IsResourceAvailable<BanksV1>(cancellationToken))
            return _V1;

        // If we came this far, the service is not available.
        return null;
    }
}
