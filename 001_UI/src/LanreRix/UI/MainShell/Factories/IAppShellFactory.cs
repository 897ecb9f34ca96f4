/*
 * Builds the app's shell page for callers that must not construct it themselves.
 */
namespace LanreRix.UI.MainShell.Factories
{
    public interface IAppShellFactory
    {
        AppShell Create();
    }
}
