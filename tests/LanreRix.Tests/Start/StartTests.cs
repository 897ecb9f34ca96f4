/*
 * Checks how the app starts again: on the start page chosen in an earlier start, and, when one
 * employer's server refuses the app's version, by offering to switch to the other employer. Each
 * test runs a first app and then starts a second with cleanPhone false, so the saved preferences
 * and accounts carry over.
 */
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore;
using LanreRix.Resources;
using LanreRix.UI.Pages.Activation;
using LanreRix.UI.Pages.Requests;
using LanreRix.UI.Pages.UserSettings.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.StandIn;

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
    public void Starts_again_on_the_chosen_start_page()
    {
        // The first app only saves the start page, and the second start must open on that page.
        using (var first = new TestApp())
        {
            var settings = first.GoTo<UserSettingsViewModel>("//UserSettingsPage");
            first.Until(() => settings.StartupPages.Contains("RequestsPage"));
            settings.SelectedStartupPage = "RequestsPage";
        }

        using var app = new TestApp(cleanPhone: false);
        app.Until(() => app.Shell.CurrentPage is RequestsPage);
    }

    [Fact]
    public async Task A_start_refused_for_the_app_version_offers_the_other_employer()
    {
        // This server's seed demands a minimum app version of 9.0, so it refuses the app at start.
        await using var outdated = TestApp.StartServer("\"minimumAppVersion\": \"1.0.0\"", "\"minimumAppVersion\": \"9.0\"");
        await using var server = TestApp.StartServer();
        string other;
        using (var first = new TestApp(demo: false))
        {
            first.Connect(server);
            var accounts = first.Services.GetRequiredService<IAccountService>();
            other = accounts.GetSelectedAccount()!.Guid;
            // The outdated employer is added and selected, so the next start tries it first.
            first.Run(() => accounts.ChangeSelectedAccountAsync(accounts.CreateAccount("Outdated", global::Backend.BackendServer.BaseAddress(outdated), "token", "refresh")!));
        }

        var alerts = new List<string?>();
        // Records each dialog's message and answers yes, which accepts the offer to switch
        // employers.
        Phone.Answer = dialog =>
        {
            alerts.Add(dialog.Message);
            return AppLocalization.Term_Yes;
        };
        try
        {
            using var app = new TestApp(demo: false, cleanPhone: false);
            // The start must end on the other employer, not on the welcome page.
            app.Until(() => app.Services.GetRequiredService<IAccountService>().GetSelectedAccount()!.Guid == other && app.Shell.CurrentPage is not WelcomePage);
        }
        finally
        {
            Phone.Answer = null;
        }

        Assert.Contains(AppLocalization.Alert_OutdatedVersionMultipleMessage, alerts);
    }
}
