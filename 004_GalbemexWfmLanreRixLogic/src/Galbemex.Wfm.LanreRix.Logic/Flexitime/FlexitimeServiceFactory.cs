/*
 * Chooses the flexitime service implementation at call time. Demo mode takes precedence; otherwise
 * the API is probed for FlexiTimeV2 and then for FlexiTimeV1, and null is returned when neither
 * resource is available. The three services are injected once, and the factory keeps no record of
 * its last choice.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.Flexitime.Demo;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;
using Galbemex.Wfm.LanreRix.Logic.Flexitime.V1;
using Galbemex.Wfm.LanreRix.Logic.Flexitime.V2;
using Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources;

namespace Galbemex.Wfm.LanreRix.Logic.Flexitime
{
	internal sealed class FlexitimeServiceFactory : IFlexitimeServiceFactory
	{
		private readonly IAppStates _AppStates;
		private readonly IApiResourceService _ApiResourceService;
		private readonly Demo.IFlexitimeService _Demo;
		private readonly V1.IFlexitimeService _V1;
		private readonly V2.IFlexitimeService _V2;

		public FlexitimeServiceFactory(IAppStates appStates, IApiResourceService apiResourceService, Demo.IFlexitimeService demo, V1.IFlexitimeService v1, V2.IFlexitimeService v2)
		{
			_AppStates = appStates ?? throw new ArgumentNullException(nameof(appStates));
			_ApiResourceService = apiResourceService ?? throw new ArgumentNullException(nameof(apiResourceService));
			_Demo = demo ?? throw new ArgumentNullException(nameof(demo));
			_V1 = v1 ?? throw new ArgumentNullException(nameof(v1));
			_V2 = v2 ?? throw new ArgumentNullException(nameof(v2));
		}

		public async Task<IFlexitimeService?> Create(CancellationToken cancellationToken)
		{
			// This check comes first, so no API probe is made in demo state.
			if (_AppStates.CurrentState == AppState.Demo)
			{
				return _Demo;
			}

			// V2 is probed before V1. When both resources are available, V2 is returned and the V1
			// probe is skipped.
			if (await _ApiResourceService.IsResourceAvailable<FlexiTimeV2>(cancellationToken))
			{
				return _V2;
			}

			if (await _ApiResourceService.IsResourceAvailable<FlexiTimeV1>(cancellationToken))
			{
				return _V1;
			}

			// Null means that, outside demo mode, neither version is available, so callers must
			// check for it before use.
			return null;
		}
	}
}
