using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore;
using Galbemex.Wfm.LanreRix.Logic.Services.BackgroundTask.Tasks;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.Enums;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.BackgroundTask;
using Galbemex.Wfm.LanreRix.ServiceLayer.Messages;
using Galbemex.Wfm.Gat.MessageBus;
using System.Globalization;
using LanreRix.Constants;
using LanreRix.Resources;
using LanreRix.Services.Providers;
using LanreRix.Services.Settings;
using LanreRix.Tests.Start;
using LanreRix.UI.Pages.Calendar.ViewModels;
using LanreRix.UI.Pages.Activation;
using LanreRix.UI.Pages.Common.Models;
using LanreRix.UI.Pages.Licenses.ViewModels;
using LanreRix.UI.Pages.PinCode;
using LanreRix.UI.Pages.PinCode.ViewModels;
using LanreRix.UI.Pages.UserSettings.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.StandIn;

namespace LanreRix.Tests.Settings;

/// <summary>The settings jobs in demo mode, from the shell's settings entry.</summary>
[Collection(AppCollection.Name)]
public class SettingsTests
{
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
        Assert.True(settings.Accounts.Single(a => a.IsSelected).IsDemo);

        settings.Accounts.Single(a => a.CustomName == employer).SelectAccountAsActiveAccountCommand.Execute();

        app.Until(() => settings.Accounts.SingleOrDefault(a => a.IsSelected)?.CustomName == employer);
        Assert.Equal(employer, app.Services.GetRequiredService<IAccountService>().GetSelectedAccount()!.CompanyName);
    }

    // Typed a digit at a time, as the PIN code widget takes it.
    private static void Type(TestApp app, PinCodeBaseViewModel pinCode, string digits)
    {
        for (var length = 1; length <= digits.Length; length++)
        {
            pinCode.PinCodeValue = digits[..length];
            var typed = DateTime.UtcNow.AddMilliseconds(150);
            app.Until(() => DateTime.UtcNow > typed);
        }
    }

    [Fact]
    public void Creates_a_pin_code()
    {
        using var app = new TestApp();
        var settings = OpenSettings(app);
        Assert.False(settings.IsPinCodeCreated);

        settings.CreatePinCodeCommand.Execute();
        app.Until(() => app.Shell.CurrentPage!.BindingContext is PinCodeCreationViewModel);
        var pinCode = (PinCodeCreationViewModel)app.Shell.CurrentPage!.BindingContext!;
        Type(app, pinCode, "1234");
        app.Until(() => pinCode.IsConfirming);
        Type(app, pinCode, "1234");

        app.Until(() => settings.IsPinCodeCreated);
    }

    [Fact]
    public async Task Back_leaves_a_required_PIN_code_open_at_activation_and_at_start()
    {
        await using var server = TestApp.StartServer("\"requirePinCode\": false", "\"requirePinCode\": true");
        using var app = new TestApp(demo: false);
        app.Connect(server);
        app.Until(() => app.Shell.CurrentPage is PinCodeCreationPage);

        app.Shell.SendBackButtonPressed();
        var pinCode = app.Page<PinCodeCreationViewModel>();
        Type(app, pinCode, "1357");
        app.Until(() => pinCode.IsConfirming);
        Type(app, pinCode, "1357");
        app.Until(() => app.Shell.CurrentPage is not PinCodeCreationPage);

        app.Restart();
        app.Until(() => app.Shell.CurrentPage is PinCodeVerificationPage);
        app.Shell.SendBackButtonPressed();
        Assert.IsType<PinCodeVerificationPage>(app.Shell.CurrentPage);
    }

    [Fact]
    public void The_chosen_language_shows_the_calendar_in_it_at_once_and_at_the_next_start()
    {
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
                Assert.Equal(("Vakt", shift.DisplayDate.ToString("ddd", new CultureInfo(LanguageCode.Norwegian))), (shift.EventTypeDescription, shift.StartWeekDayName));
            }

            ShowsNorwegian();

            // The phone starts the program again in its own language.
            new LocalizationProvider().SetLocale(phone);
            AppLocalization.Culture = phone;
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
        Phone.Answer = dialog => dialog.Destruction;
        try
        {
            settings.Accounts.Single(a => a.CustomName == employer).ShowMenuCommand.Execute();
            app.Until(() => settings.Accounts.Count == count - 1);
            Assert.DoesNotContain(app.Services.GetRequiredService<IAccountService>().AvailableAccounts, a => a.CompanyName == employer);

            // The last one: the welcome page, and the app's queued work runs without a data refresh for no account.
            settings.Accounts.Single().ShowMenuCommand.Execute();
            app.Until(() => app.Shell.CurrentPage is WelcomePage);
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
        await using var server = global::Backend.BackendServer.Start(Path.Combine(AppContext.BaseDirectory, "seed.json"));
        using var app = new TestApp();
        var demo = app.Services.GetRequiredService<IDemoAccountService>();
        var appStates = app.Services.GetRequiredService<IAppStates>();
        app.Connect(server);
        Assert.False(demo.IsDemoAccountSelected);
        var settings = OpenSettings(app);

        settings.Accounts.Single(a => a.IsDemo).SelectAccountAsActiveAccountCommand.Execute();
        app.Until(() => settings.Accounts.Single(a => a.IsSelected).IsDemo);
        Assert.Equal((AppState.Demo, true), (appStates.CurrentState, demo.IsDemoAccountSelected));
        settings.Accounts.Single(a => !a.IsDemo).SelectAccountAsActiveAccountCommand.Execute();
        app.Until(() => !settings.Accounts.Single(a => a.IsSelected).IsDemo);
        Assert.NotEqual(AppState.Demo, appStates.CurrentState);
        Assert.False(demo.IsDemoAccountSelected);

        Phone.Answer = dialog => dialog.Destruction;
        try
        {
            settings.Accounts.Single(a => !a.IsDemo).ShowMenuCommand.Execute();
            app.Until(() => settings.Accounts.Count == 1);
        }
        finally
        {
            Phone.Answer = null;
        }

        Assert.True(settings.Accounts.Single().IsDemo);
        Assert.Equal(AppState.Demo, appStates.CurrentState);
    }

    [Fact]
    public void Keeps_the_start_page_and_anonymous_logging_and_shows_the_version()
    {
        using var app = new TestApp();
        var settings = OpenSettings(app);
        app.Until(() => settings.StartupPages.Count > 1);
        var startPage = settings.StartupPages.Last();
        Assert.DoesNotContain("UserSettingsPage", settings.StartupPages);

        settings.SelectedStartupPage = startPage;
        settings.AcceptedAnonymousLogging = !settings.AcceptedAnonymousLogging;

        var appSettings = app.Services.GetRequiredService<IAppSettingsService>();
        Assert.Equal(startPage, appSettings.SelectedStartupPage);
        Assert.Equal(settings.AcceptedAnonymousLogging, appSettings.AcceptedAnonymousLogging);
        Assert.StartsWith("LanreRix", settings.VersionNumber);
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

    [Fact]
    public void Pings_the_unreachable_service_in_the_foreground_only()
    {
        using var app = new TestApp();
        var tasks = app.Services.GetRequiredService<IBackgroundTaskService>();
        var appStates = app.Services.GetRequiredService<IAppStates>();

        Bus.Default.Publish(new ServiceUnreachableMessage("timeout"));
        Assert.True(tasks.HasExistingTask<PingPollTask>());

        app.Window.Stopped();
        Assert.Equal(AppExecutionStates.Background, appStates.ExecutionState);
        app.Window.Resumed();
        Assert.Equal(AppExecutionStates.Foreground, appStates.ExecutionState);
    }
}
