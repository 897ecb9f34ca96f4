/*
 * Drives the settings page's jobs end to end through TestApp: switching employers and logging out
 * of them, the PIN code with its fingerprint option, the language, the start page, anonymous
 * logging and the licences. OpenSettings can add a second employer before the page opens, and it
 * waits until accounts are listed. Tests that set static hooks such as Phone.Answer,
 * BiometricsProvider.Refuse or the culture reset them in finally blocks, because the next test's
 * app starts in the same process.
 */
using System.Globalization;
using Galbemex.Wfm.LanreRix.Logic.Enums;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.Enums;
using LanreRix.Constants;
using LanreRix.Pages;
using LanreRix.Platforms.Providers;
using LanreRix.Resources;
using LanreRix.Services.Providers;
using LanreRix.Services.Settings;
using LanreRix.Tests.Start;
using LanreRix.UI.Pages.Activation;
using LanreRix.UI.Pages.Calendar.ViewModels;
using LanreRix.UI.Pages.Common.Models;
using LanreRix.UI.Pages.Licenses.ViewModels;
using LanreRix.UI.Pages.PinCode;
using LanreRix.UI.Pages.PinCode.ViewModels;
using LanreRix.UI.Pages.UserSettings.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.StandIn;

namespace LanreRix.Tests.Settings;

/// <summary>The settings jobs, from the shell's settings entry: in demo mode, and against the server where a job needs an employer's account.</summary>
[Collection(AppCollection.Name)]
public class SettingsTests
{
    /// <summary>
    /// Adds the optional employer before navigating, so the page's account list already includes
    /// it. Returns the page's view model once at least one account is shown.
    /// </summary>
    private static UserSettingsViewModel OpenSettings(TestApp app, string? otherEmployer = null)
    {
        if (otherEmployer != null)
        {
            // An employer whose web API does not answer: the switch is not refused for the app's version.
            app.Services.GetRequiredService<IAccountService>().CreateAccount(otherEmployer, "http://localhost:1", "token", "refresh");
        }

        var settings = app.GoTo<UserSettingsViewModel>("//UserSettingsPage");
        app.Until(() => settings.Accounts.Count > 0);
        return settings;
    }

    [Fact]
    public void Switches_to_another_employer()
    {
        using var app = new TestApp();
        var employer = "Acme " + Guid.NewGuid();
        var settings = OpenSettings(app, employer);
        // The test app starts in demo mode, so the demo account is the selected one before the
        // switch.
        Assert.True(settings.Accounts.Single(a => a.IsSelected).IsDemo);

        settings.Accounts.Single(a => a.CustomName == employer).SelectAccountAsActiveAccountCommand.Execute();

        // The switch completes asynchronously, and SingleOrDefault lets the wait pass over any
        // moment when no account is marked selected.
        app.Until(() => settings.Accounts.SingleOrDefault(a => a.IsSelected)?.CustomName == employer);
        Assert.Equal(employer, app.Services.GetRequiredService<IAccountService>().GetSelectedAccount()!.CompanyName);
    }

    [Fact]
    public void The_PIN_code_is_created_with_the_fingerprint_offered_which_is_turned_off_and_on_and_the_PIN_code_changed_and_removed()
    {
        using var app = new TestApp();
        var settings = OpenSettings(app);
        settings.CreatePinCodeCommand.Execute();
        // The new code is typed twice: once to enter it and once to confirm it.
        app.TypePinCode("1234", "1234");
        app.Until(() => settings.IsPinCodeCreated && settings.IsFingerprintAvailable);
        Assert.Equal(BiometricOptions.Fingerprint, settings.BiometricOption);

        settings.BiometricOption = BiometricOptions.Off;
        app.Until(() => settings.BiometricOption == BiometricOptions.Off);
        settings.BiometricOption = BiometricOptions.Fingerprint;
        app.Until(() => settings.BiometricOption == BiometricOptions.Fingerprint);

        settings.ChangePinCodeCommand.Execute();
        // Changing the code asks for the current code first, then for the new code and its
        // confirmation.
        app.TypePinCode("1234", "5678", "5678");
        // The change ends back on the settings page, whose view model is still the same instance.
        app.Until(() => app.Shell.CurrentPage!.BindingContext == settings);

        // Removing it asks for the new one; the forgotten PIN code's page is a step aside.
        settings.RemovePinCodeCommand.Execute();
        app.Until(() => app.Shell.CurrentPage is PinCodeVerificationPage);
        app.Page<PinCodeVerificationViewModel>().NavigateToForgotPinCodePageCommand.Execute();
        app.Until(() => app.Shell.CurrentPage is ForgottenPinCodePage);
        // Going back from the forgotten PIN code's page returns to the verification page, where
        // the current code is then typed.
        app.Run(() => app.Shell.GoToAsync(".."));
        app.TypePinCode("5678");
        app.Until(() => !settings.IsPinCodeCreated);
    }

    [Fact]
    public async Task Back_leaves_a_required_PIN_code_open_at_activation_and_at_start_where_the_fingerprint_unlocks_it()
    {
        // The seed is rewritten so the employer requires a PIN code, which makes activation open
        // the PIN code creation page.
        await using var server = TestApp.StartServer("\"requirePinCode\": false", "\"requirePinCode\": true");
        using (var first = new TestApp(demo: false))
        {
            first.Connect(server);
            first.Until(() => first.Shell.CurrentPage is PinCodeCreationPage);
            // Back must not leave the required creation page: the code is still typed there
            // afterwards, and only then does the page change.
            first.Shell.SendBackButtonPressed();
            first.TypePinCode("1357", "1357");
            first.Until(() => first.Shell.CurrentPage is not PinCodeCreationPage);
        }

        // The finger is not recognised at first: the page waits, and back leaves it open; then it is.
        BiometricsProvider.Refuse = true;
        try
        {
            // Passing cleanPhone false keeps the first start's preferences and secure storage, so
            // this start finds the account and its PIN code and asks for verification.
            using var app = new TestApp(demo: false, cleanPhone: false);
            app.Until(() => app.Shell.CurrentPage is PinCodeVerificationPage);
            var unlock = app.Page<PinCodeVerificationViewModel>();
            app.Shell.SendBackButtonPressed();
            Assert.IsType<PinCodeVerificationPage>(app.Shell.CurrentPage);

            BiometricsProvider.Refuse = false;
            unlock.ShowFingerprintDialogCommand.Execute();
            app.Until(() => app.Shell.CurrentPage is not PinCodeVerificationPage);
            // The unlock is recorded as done by fingerprint, not by a typed code.
            Assert.Equal(VerificationResult.Fingerprint, unlock.PinCodeVerificationResult);
        }
        finally
        {
            // Refuse is static, so it is reset here even when an assertion fails; later tests then
            // get a recognised finger.
            BiometricsProvider.Refuse = false;
        }
    }

    [Fact]
    public void The_chosen_language_shows_the_calendar_in_it_at_once_and_at_the_next_start()
    {
        // Holds the phone's culture from before the test, so it can be restored in finally and
        // later tests run in it.
        var phone = CultureInfo.CurrentUICulture;
        using var app = new TestApp();
        try
        {
            OpenSettings(app).SelectedCulture = LanguageCode.Norwegian;
            var calendar = app.GoTo<MyShiftsCalendarViewModel>("//MyShiftsCalendarPage");
            app.Until(() => calendar.ListViewEvents.OfType<PlannedShiftEventViewModel>().Any());
            void ShowsNorwegian()
            {
                var shift = calendar.ListViewEvents.OfType<PlannedShiftEventViewModel>().First();
                // Compares the shift's type description and weekday name together against the
                // Norwegian term and the date's abbreviated weekday in Norwegian culture.
                Assert.Equal(("Vakt", shift.DisplayDate.ToString("ddd", new CultureInfo(LanguageCode.Norwegian))), (shift.EventTypeDescription, shift.StartWeekDayName));
            }

            ShowsNorwegian();

            // The phone starts the program again in its own language.
            new LocalizationProvider().SetLocale(phone);
            AppLocalization.Culture = phone;
            // A fresh program is built with the phone's own culture restored, and the calendar
            // must still show Norwegian afterwards.
            MauiProgram.CreateMauiApp().Services.GetRequiredService<IApplication>();
            ShowsNorwegian();
        }
        finally
        {
            new LocalizationProvider().SetLocale(phone);
            AppLocalization.Culture = null;
        }
    }

    [Fact]
    public void Logs_out_of_an_employer()
    {
        using var app = new TestApp();
        var employer = "Acme " + Guid.NewGuid();
        var settings = OpenSettings(app, employer);
        var count = settings.Accounts.Count;
        // Every dialog is answered with its destructive choice, which confirms the logout that the
        // account menu asks for.
        Phone.Answer = dialog => dialog.Destruction;
        try
        {
            settings.Accounts.Single(a => a.CustomName == employer).ShowMenuCommand.Execute();
            app.Until(() => settings.Accounts.Count == count - 1);
            Assert.DoesNotContain(app.Services.GetRequiredService<IAccountService>().AvailableAccounts, a => a.CompanyName == employer);

            // The last one: the welcome page, and the app's queued work runs without a data refresh for no account.
            settings.Accounts.Single().ShowMenuCommand.Execute();
            app.Until(() => app.Shell.CurrentPage is WelcomePage);
            // The short pumped wait lets the queued work run, so any failure from a refresh with
            // no account shows up within this test.
            app.Run(() => Task.Delay(100));
        }
        finally
        {
            Phone.Answer = null;
        }
    }

    [Fact]
    public async Task Switches_between_the_demo_and_an_activated_employer_and_logs_out_of_the_latter()
    {
        await using var server = TestApp.StartServer();
        using var app = new TestApp();
        var demo = app.Services.GetRequiredService<IDemoAccountService>();
        var appStates = app.Services.GetRequiredService<IAppStates>();
        app.Connect(server);
        // Connecting activates the server's employer and selects it, so the demo is no longer
        // selected.
        Assert.False(demo.IsDemoAccountSelected);
        var settings = OpenSettings(app);

        settings.Accounts.Single(a => a.IsDemo).SelectAccountAsActiveAccountCommand.Execute();
        app.Until(() => settings.Accounts.Single(a => a.IsSelected).IsDemo);
        // Selecting the demo both sets the app state to Demo and marks the demo account as
        // selected.
        Assert.Equal((AppState.Demo, true), (appStates.CurrentState, demo.IsDemoAccountSelected));
        settings.Accounts.Single(a => !a.IsDemo).SelectAccountAsActiveAccountCommand.Execute();
        app.Until(() => !settings.Accounts.Single(a => a.IsSelected).IsDemo);
        Assert.NotEqual(AppState.Demo, appStates.CurrentState);
        Assert.False(demo.IsDemoAccountSelected);

        Phone.Answer = dialog => dialog.Destruction;
        try
        {
            settings.Accounts.Single(a => !a.IsDemo).ShowMenuCommand.Execute();
            // Logging out of the activated employer leaves only the demo account.
            app.Until(() => settings.Accounts.Count == 1);
        }
        finally
        {
            Phone.Answer = null;
        }

        Assert.True(settings.Accounts.Single().IsDemo);
        // With the employer gone, the app falls back to the demo state.
        Assert.Equal(AppState.Demo, appStates.CurrentState);
    }

    [Fact]
    public void Keeps_the_start_page_and_anonymous_logging_and_shows_the_version()
    {
        using var app = new TestApp();
        var settings = OpenSettings(app);
        // The start page options load asynchronously, so the test waits until there is at least
        // one choice beyond the first.
        app.Until(() => settings.StartupPages.Count > 1);
        var startPage = settings.StartupPages.Last();
        // The settings page itself is never offered as a start page.
        Assert.DoesNotContain("UserSettingsPage", settings.StartupPages);

        settings.SelectedStartupPage = startPage;
        settings.AcceptedAnonymousLogging = !settings.AcceptedAnonymousLogging;

        var appSettings = app.Services.GetRequiredService<IAppSettingsService>();
        // Setting the view model's properties writes through to the app settings service at once,
        // with no save step.
        Assert.Equal(startPage, appSettings.SelectedStartupPage);
        Assert.Equal(settings.AcceptedAnonymousLogging, appSettings.AcceptedAnonymousLogging);
        // The version text must end in a space, a v and two dotted numbers, as in " v1.2".
        Assert.Matches(@" v\d+\.\d+$", settings.VersionNumber);
    }

    [Fact]
    public void Shows_the_third_party_licences()
    {
        using var app = new TestApp();
        var settings = OpenSettings(app);

        settings.ShowLicensesCommand.Execute();

        app.Until(() => app.Shell.CurrentPage!.BindingContext is LicenseViewModel);
        var licences = (LicenseViewModel)app.Shell.CurrentPage!.BindingContext!;
        Assert.Contains(licences.LicenceInformation, l => l.PackageName == "Newtonsoft.Json");
    }
}
