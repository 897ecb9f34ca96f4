using LanreRix.UI.MainShell;
using LanreRix.UI.Pages.Requests;
using LanreRix.UI.Pages.UserSettings.ViewModels;
using Microsoft.Maui.Controls;

namespace LanreRix.Tests.Start;

// The app is one per process (Application.Current, Shell.Current): tests that start it share this collection.
[CollectionDefinition(Name, DisableParallelization = true)]
public sealed class AppCollection
{
    public const string Name = "App";
}

[Collection(AppCollection.Name)]
public class StartTests
{
    [Fact]
    public void Program_starts_and_shows_the_shell()
    {
        using var app = new TestApp(demo: false);

        Assert.IsType<AppShell>(app.Shell);
        Assert.Same(app.Shell, Shell.Current);
    }

    [Fact]
    public void Starts_again_on_the_chosen_start_page()
    {
        using (var first = new TestApp())
        {
            var settings = first.GoTo<UserSettingsViewModel>("//UserSettingsPage");
            first.Until(() => settings.StartupPages.Contains("RequestsPage"));
            settings.SelectedStartupPage = "RequestsPage";
        }

        using var app = new TestApp(cleanPhone: false);
        app.Until(() => app.Shell.CurrentPage is RequestsPage);
    }
}
