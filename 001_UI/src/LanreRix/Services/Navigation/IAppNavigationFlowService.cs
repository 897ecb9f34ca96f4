namespace LanreRix.Services.Navigation;

/// <summary>
///     The app's way from its start (welcome, activation, PIN code) to its main content.
/// </summary>
public interface IAppNavigationFlowService
{
    /// <summary>
    ///     Shows the start page the user chose, else the first menu area available.
    /// </summary>
    Task GoToMainContentPageAsync();
}
