/*
 * Chooses the colleagues implementation at call time. It returns the demo service in demo state,
 * otherwise the V1.1 service when the API reports that resource, and otherwise null. Callers treat
 * null as no colleagues feature: an empty list and unavailable.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.Services.ApiResources;
using Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.Enums;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;

namespace Galbemex.Wfm.LanreRix.Logic.Colleagues
{
    internal sealed class ColleaguesServiceFactory : IColleaguesServiceFactory
    {
        private readonly IAppStates _AppStates;
        private readonly IApiResourceService _ApiResourceService;
        private readonly Demo.IColleaguesService _Demo;
        private readonly V1._1.IColleaguesService _V1;

        public ColleaguesServiceFactory(IAppStates appStates, IApiResourceService apiResourceService, Demo.IColleaguesService demo, V1._1.IColleaguesService v1)
        {
            _AppStates = appStates ?? throw new ArgumentNullException(nameof(appStates));
            _ApiResourceService = apiResourceService ?? throw new ArgumentNullException(nameof(apiResourceService));
            _Demo = demo ?? throw new ArgumentNullException(nameof(demo));
            _V1 = v1 ?? throw new ArgumentNullException(nameof(v1));
        }

        public async Task<IColleaguesService?> Create(CancellationToken cancellationToken)
        {
            // Demo state is checked first, so demo mode never queries the API resource service.
            if (_AppStates.CurrentState == AppState.Demo)
            {
                return _Demo;
            }

            // Resource availability is asked on each call, so the answer can change between calls.
            if (await _ApiResourceService.IsResourceAvailable<ColleaguesV1_1>(cancellationToken))
            {
                return _V1;
            }

            return null;
        }
    }
}
