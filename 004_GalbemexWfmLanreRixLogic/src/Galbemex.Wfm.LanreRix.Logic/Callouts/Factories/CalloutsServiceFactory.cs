/*
 * Picks which callout service implementation callers should use. Demo mode always gets the demo
 * service. Otherwise the available API resources are probed from newest to oldest: V3, then V2.1,
 * V2 and V1. The first version found wins, and null is returned when none is available. All five
 * implementations are injected and null-checked up front, so choosing one only selects an existing
 * instance and never builds one.
 */
using Galbemex.Wfm.LanreRix.Logic.Callouts.Demo;
using Galbemex.Wfm.LanreRix.Logic.Callouts.V1;
using Galbemex.Wfm.LanreRix.Logic.Callouts.V2;
using Galbemex.Wfm.LanreRix.Logic.Callouts.V2._1;
using Galbemex.Wfm.LanreRix.Logic.Callouts.V3;
using Galbemex.Wfm.LanreRix.Logic.Services.ApiResources.Resources;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;

namespace Galbemex.Wfm.LanreRix.Logic.Callouts.Factories
{
    internal sealed class CalloutsServiceFactory : ICalloutsServiceFactory
    {
        private readonly IAppStates _AppStates;
        private readonly IApiResourceService _ApiResourceService;
        private readonly global::Galbemex.Wfm.LanreRix.Logic.Callouts.Demo.ICalloutsService _Demo;
        private readonly global::Galbemex.Wfm.LanreRix.Logic.Callouts.V1.ICalloutsService _V1;
        private readonly global::Galbemex.Wfm.LanreRix.Logic.Callouts.V2.ICalloutsService _V2;
        private readonly global::Galbemex.Wfm.LanreRix.Logic.Callouts.V2._1.ICalloutsService _V21;
        private readonly global::Galbemex.Wfm.LanreRix.Logic.Callouts.V3.ICalloutsService _V3;

        /// <summary>
        /// Every implementation is required even though only one is returned per call; any null
        /// argument throws here rather than when Create runs.
        /// </summary>
        public CalloutsServiceFactory(
            IAppStates appStates,
            IApiResourceService apiResourceService,
            global::Galbemex.Wfm.LanreRix.Logic.Callouts.Demo.ICalloutsService demo,
            global::Galbemex.Wfm.LanreRix.Logic.Callouts.V1.ICalloutsService v1,
            global::Galbemex.Wfm.LanreRix.Logic.Callouts.V2.ICalloutsService v2,
            global::Galbemex.Wfm.LanreRix.Logic.Callouts.V2._1.ICalloutsService v21,
            global::Galbemex.Wfm.LanreRix.Logic.Callouts.V3.ICalloutsService v3
            )
        {
            _AppStates = appStates ?? throw new ArgumentNullException(nameof(appStates));
            _ApiResourceService = apiResourceService ?? throw new ArgumentNullException(nameof(apiResourceService));
            _Demo = demo ?? throw new ArgumentNullException(nameof(demo));
            _V1 = v1 ?? throw new ArgumentNullException(nameof(v1));
            _V2 = v2 ?? throw new ArgumentNullException(nameof(v2));
            _V21 = v21 ?? throw new ArgumentNullException(nameof(v21));
            _V3 = v3 ?? throw new ArgumentNullException(nameof(v3));
        }

        /// <summary>
        /// Probes run one after another, each awaited, and stop at the first hit. For example, if
        /// V3 is missing but V2.1 is available, two probes run and _V21 is returned.
        /// </summary>
        public async Task<ICalloutsService?> Create(CancellationToken cancellationToken)
        {
            // Checked before any probe, so demo mode never queries API resource availability.
            if(_AppStates.CurrentState == AppState.Demo)
                return _Demo;

            if (await _ApiResourceService.IsResourceAvailable<CalloutsV3>(cancellationToken))
                return _V3;

            if (await _ApiResourceService.IsResourceAvailable<CalloutsV21>(cancellationToken))
                return _V21;

            if (await _ApiResourceService.IsResourceAvailable<CalloutsV2>(cancellationToken))
                return _V2;

            if (await _ApiResourceService.IsResourceAvailable<CalloutsV1>(cancellationToken))
            {
                return _V1;
            }

            // No supported callout API version is available; callers must handle this null result.
            return null;
        }
    }
}
