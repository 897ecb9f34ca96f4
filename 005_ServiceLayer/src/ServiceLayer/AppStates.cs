/*
 * Declares the AppState values and a contract that holds connectivity, foreground or background
 * execution, the last verification method, debug mode and the current AppState.
 */
using Galbemex.Wfm.LanreRix.ServiceLayer.Enums;

namespace Galbemex.Wfm.LanreRix.ServiceLayer;

public enum AppState
{
    Startup,
    Registration,
    Demo,
    Offline,
    Online,
    Unauthorized,
    Authorized,
    Stopped,
    StartedDeveloperMode,
    ExistingSession,
    Activated,
    ActivationProcess,
    Cloud,
    OnPremise
}

public interface IAppStates
{
    bool HasInternetConnection { get; set; }
    AppExecutionStates ExecutionState { get; set; }
    bool IsServiceUnreachable { get; set; }
    VerificationResult LastVerificationType { get; set; }
    /// <summary>
    /// The only read-only member; the other five properties are settable.
    /// </summary>
    bool IsInDebugMode { get; }
    AppState CurrentState { get; set; }
}
