using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.Enums;

namespace Galbemex.Wfm.LanreRix.Logic.Configurations
{
    /// <summary>
    /// The current state of the application.
    /// </summary>
    public sealed class AppStates : IAppStates
    {
        /// <inheritdoc/>
        public AppState CurrentState { get; set; }

        /// <inheritdoc/>
        public AppExecutionStates ExecutionState { get; set; }

        /// <inheritdoc/>
        public bool IsServiceUnreachable { get; set; }

        /// <inheritdoc/>
        public bool HasInternetConnection { get; set; } = true;

        /// <inheritdoc/>
        public VerificationResult LastVerificationType { get; set; }

        /// <inheritdoc/>
        public bool IsInDebugMode => false;
    }
}
