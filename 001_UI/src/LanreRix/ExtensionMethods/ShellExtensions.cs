/*
 * Wraps Shell navigation so that each page's type name serves as its route, and can pass a view
 * model along under the "ViewModel" key. The class can also read and test the current route, clear
 * the stack back to the root, check for modal pages and list the visible flyout contents. It also
 * asks the shell's view model to refresh menu visibility.
 */
using LanreRix.UI;
using LanreRix.UI.MainShell.ViewModels;

namespace LanreRix.ExtensionMethods;

public static class ShellExtensions
{
    public static Task GoToAsync<TPage>(this Shell shell, object viewModel = null)
        where TPage : Page
        => shell.GoToAsync(typeof(TPage).Name, viewModel);

    public static Task ReplacePageAsync<TPage>(this Shell shell, object viewModel = null)
        where TPage : Page
        => shell.GoToAsync($"../{typeof(TPage).Name}", viewModel);

    public static Task GoToRootAsync<TPage>(this Shell shell, object viewModel = null)
        where TPage : Page
        => shell.GoToAsync($"//{typeof(TPage).Name}", viewModel);

    public static Task GoToRootAsync(this Shell shell, string route)
        => shell.GoToAsync($"//{route}");

    public static Task UpdateMenuAvailability(this Shell shell)
    {
        if (shell.BindingContext is AppShellViewModel appShellViewModel)
        {
            return appShellViewModel.UpdateVisibilityAsync();
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// When no view model is given, no parameter dictionary is passed, so the target page receives
    /// nothing under "ViewModel".
    /// </summary>
    private static Task GoToAsync(this Shell shell, ShellNavigationState state, object viewModel = null)
        => viewModel != null
            ? shell.GoToAsync(state, new Dictionary<string, object>
            {
                { "ViewModel", viewModel }
            })
            : shell.GoToAsync(state);

    public static Task GoBackAsync(this Shell shell)
            => shell.GoToAsync("..");

    public static string GetCurrentRoute(this Shell shell)
        => shell.CurrentState.Location.ToString();

    public static bool CurrentRouteContains<T>(this Shell shell)
        where T : Page => shell.CurrentRouteContains(typeof(T));

    public static bool CurrentRouteContains(this Shell shell, Type pageType)
        => shell.CurrentState.Location.ToString().Contains(pageType.Name);

    public static async Task ReturnToRootAsync(this Shell shell)
    {
        // Stack changes and navigation are UI work, so they run on the main thread.
        await MainThread.InvokeOnMainThreadAsync(async () =>
        {
            /* Remove all navigation stack that comes after the root page */
            while (shell.Navigation.NavigationStack.Count > 1)
            {
                // Index 1 is always the page just above the root, so removing it repeatedly leaves
                // only the root.
                shell.Navigation.RemovePage(shell.Navigation.NavigationStack[1]);
            }

            await shell.GoToAsync("..");
        });
    }

    public static bool HasModalElements(this Shell shell) =>
        Application.Current?.MainPage?.Navigation.ModalStack.Count > 0;

    public static IEnumerable<ShellContent> GetAvailableMenuItems(this Microsoft.Maui.Controls.Shell shell)
    {
        foreach (var flyoutItem in shell.FlyoutItems)
        {
            // Only visible ShellContent children are yielded, lazily and in flyout order.
            var actualShellContents = flyoutItem.OfType<ShellContent>().Where(p => p.IsVisible).ToList();
            foreach (var actualShellContent in actualShellContents)
            {
                yield return actualShellContent;
            }
        }
    }
}
