/*
 * Chooses which ping service implementation callers use from the current application state.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.Ping.Factory
{
    using System;
    using Galbemex.Wfm.LanreRix.ServiceLayer;

    public sealed class PingServiceFactory : IPingServiceFactory
    {
        private readonly IAppStates _AppState;
        private readonly Demo.IPingService _Demo;
        private readonly V1.IPingService _V1;

        public PingServiceFactory(IAppStates appState, Demo.IPingService demo, V1.IPingService v1)
        {
            _AppState = appState ?? throw new ArgumentNullException(nameof(appState));
            _Demo = demo ?? throw new ArgumentNullException(nameof(demo));
            _V1 = v1 ?? throw new ArgumentNullException(nameof(v1));
        }

        public IPingService Create()
        {
            // Evaluated on every call: StartedDeveloperMode returns the demo service and every
            // other state the V1 service, so a state change affects the next Create.
            return _AppState.CurrentState == AppState.StartedDeveloperMode ? _Demo : _V1;
        }
    }
}
