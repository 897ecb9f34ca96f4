/*
 * Takes the shell to its main content. It refreshes which menu items are available, then goes to
 * the saved startup page if that page is in the menu, else to the first available item.
 */
using LanreRix.ExtensionMethods;
using LanreRix.Services.Settings;

namespace LanreRix.Services.Navigation;

public sealed class AppNavigationFlowService : IAppNavigationFlowService
{
    private readonly IAppSettingsService _AppSettingsService;

    public AppNavigationFlowService(IAppSettingsService appSettingsService)
    {
        _AppSettingsService = appSettingsService ?? throw new ArgumentNullException(nameof(appSettingsService));
    }

    public async Task GoToMainContentPageAsync()
    {
        var shell = Shell.Current;
        if (shell == null)
        {
            // With no shell yet, nothing happens.
            return;
        }

        await shell.UpdateMenuAvailability();

        var menuRoutes = shell.GetAvailableMenuItems().Select(item => item.Route).ToList();
        var startupPage = _AppSettingsService.SelectedStartupPage;
        // A hidden startup page falls back to the first menu route; with no menu items the route
        // is null and no navigation happens.
        var route = menuRoutes.Contains(startupPage) ? startupPage : menuRoutes.FirstOrDefault();
        if (route != null)
        {
            await shell.GoToRootAsync(route);
        }
    }
}
