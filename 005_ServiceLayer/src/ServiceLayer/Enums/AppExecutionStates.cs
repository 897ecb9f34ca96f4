/*
 * Distinguishes foreground from background execution; IAppStates.ExecutionState holds the current
 * value.
 */
namespace Galbemex.Wfm.LanreRix.ServiceLayer.Enums;

public enum AppExecutionStates
{
    Foreground,
    Background
}
