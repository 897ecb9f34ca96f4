/*
 * Reports network reachability by combining app state with MAUI connectivity, and hides the
 * service-unreachable flag in debug mode.
 */
using System;
using Microsoft.Maui.Networking;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Connection;

namespace LanreRix.Services.Connection
{
    internal sealed class ConnectionService : IConnectionService
    {
        private readonly IAppStates _AppStates;

        public ConnectionService(IAppStates appStates)
        {
            _AppStates = appStates ?? throw new ArgumentNullException(nameof(appStates));
        }

        /// <summary>
        /// True in on-premise state whatever the device network. Otherwise it needs
        /// NetworkAccess.Internet, so constrained or local-only access counts as no connection.
        /// </summary>
        public bool HasInternetConnection => _AppStates.CurrentState == AppState.OnPremise ||
                                             Connectivity.Current.NetworkAccess == NetworkAccess.Internet;

        public bool IsServiceUnreachable => !_AppStates.IsInDebugMode && _AppStates.IsServiceUnreachable;
    }
}
