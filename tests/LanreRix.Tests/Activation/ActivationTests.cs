/*
 * Welcome and activation are tested by driving the app through a TestApp: each test reaches a page
 * by route or by a view model's command, then checks the Shell's current page, the app state and
 * the settings the step wrote. Each test builds its own TestApp in a using, so it is disposed when
 * the test ends. The Collection attribute puts the class in the shared app collection, and xUnit
 * does not run tests of one collection in parallel. The QR test also starts a server for the
 * activation to reach.
 */
using Backend;
using CommunityToolkit.Mvvm.Input;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore;
using Galbemex.Wfm.LanreRix.Logic.Services.PinCode;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.Enums;
using LanreRix.ExtensionMethods;
using LanreRix.Services.PinCode;
using LanreRix.Services.Settings;
using LanreRix.Tests.Start;
using LanreRix.UI.Pages.Activation;
using LanreRix.UI.Pages.Activation.DomainModels;
using LanreRix.UI.Pages.Activation.Models;
using LanreRix.UI.Pages.Activation.ViewModels;
using LanreRix.UI.Pages.PinCode.ViewModels;
using LanreRix.UI.Pages.Rooted;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;

namespace LanreRix.Tests.Activation;

/// <summary>Welcome and activation: the demo employer, the privacy policy, the activation methods, the logging consent, and the PIN code's delay after wrong ones.</summary>
[Collection(AppCollection.Name)]
public class ActivationTests
{
    [Fact]
    public void Demo_mode_is_entered_from_the_welcome_page()
    {
        using var app = new TestApp(demo: false);
        var welcome = app.GoTo<WelcomePageViewModel>("WelcomePage");

        // The command is cast to IAsyncRelayCommand and its ExecuteAsync task is handed to app.Run
        // rather than calling Execute, so the state and page are read after that task.
        app.Run(() => ((IAsyncRelayCommand)welcome.GoToDemoModeCommand).ExecuteAsync(null));

        Assert.Equal(AppState.Demo, app.Services.GetRequiredService<IAppStates>().CurrentState);
        Assert.Equal("MyShiftsCalendarPage", app.Shell.CurrentPage!.GetType().Name);
    }

    [Fact]
    public void A_rejected_privacy_policy_returns_to_welcome_an_accepted_one_leads_to_the_activation_methods_and_help()
    {
        using var app = new TestApp(demo: false);
        var welcome = app.GoTo<WelcomePageViewModel>("WelcomePage");
        var settings = app.Services.GetRequiredService<IAppSettingsService>();

        welcome.GoToActivationWizardCommand.Execute(null);
        // Each command is followed by Until on the page expected next, before the next Page<...>
        // call reads that page's view model.
        app.Until(() => app.Shell.CurrentPage is PrivacyPolicyPage);
        app.Page<PrivacyPolicyViewModel>().RejectCommand.Execute();
        app.Until(() => app.Shell.CurrentPage is WelcomePage);
        // The second round starts again from the welcome command, so the policy page comes back
        // after a rejection.
        Assert.False(settings.AcceptedUserPolicyAgreement);

        welcome.GoToActivationWizardCommand.Execute(null);
        app.Until(() => app.Shell.CurrentPage is PrivacyPolicyPage);
        app.Page<PrivacyPolicyViewModel>().AcceptCommand.Execute();
        app.Until(() => app.Shell.CurrentPage is DeviceRegistrationPage);
        Assert.True(settings.AcceptedUserPolicyAgreement);

        app.Page<DeviceRegistrationViewModel>().GoToHelpPageCommand.Execute();
        app.Until(() => app.Shell.CurrentPage is ActivationHelpPage);
        // Only the help text's presence is checked, not its wording.
        Assert.False(string.IsNullOrEmpty(app.Page<HelpViewModel>().DemoModeContent));
    }

    [Fact]
    public void The_rooted_device_notice_is_shown_by_its_route()
    {
        using var app = new TestApp(demo: false);

        // The page is reached by its route string alone; no view model is passed.
        app.Run(() => app.Shell.GoToAsync("RootedDevicePage"));

        Assert.IsType<RootedDevicePage>(app.Shell.CurrentPage);
    }

    [Fact]
    public void Reset_settings_forgets_the_accepted_policy_and_entering_the_app_with_an_account_activates_it()
    {
        using var app = new TestApp();
        var welcome = app.GoTo<WelcomePageViewModel>("WelcomePage");
        var settings = app.Services.GetRequiredService<IAppSettingsService>();
        // Set to true first, so the false after ClearSettingsCommand comes from the reset.
        settings.AcceptedUserPolicyAgreement = true;

        welcome.ClearSettingsCommand.Execute(null);
        Assert.False(settings.AcceptedUserPolicyAgreement);

        welcome.GoToMainPageCommand.Execute(null);
        // Any page other than welcome will do; only the state is asserted.
        app.Until(() => app.Shell.CurrentPage is not WelcomePage);
        Assert.Equal(AppState.Activated, app.Services.GetRequiredService<IAppStates>().CurrentState);
    }

    [Fact]
    public async Task The_scanned_QR_code_activates_against_the_server_and_the_logging_consent_is_asked()
    {
        // With await using, the server is disposed after the app, since the app's using is
        // declared later and is disposed first.
        await using var server = TestApp.StartServer("\"allowUsageAndErrorReportingToThirdParty\": false", "\"allowUsageAndErrorReportingToThirdParty\": true");
        using var app = new TestApp(demo: false);
        app.GoTo<DeviceRegistrationViewModel>("DeviceRegistrationPage").GoToScanQrPageCommand.Execute();
        app.Until(() => app.Shell.CurrentPage is QrCodeActivationPage);
        var qrCode = app.Page<QrCodeActivationViewModel>();

        // The code's OnPremiseUrl is the test server's BaseAddress, so activation talks to that
        // server; its CustomerCode "care" is what the account's RoutingId is checked against
        // below.
        qrCode.ScannedText = JsonConvert.SerializeObject(new QrCodeResult
            { CompanyName = "Galbemex Care", OnPremiseUrl = server.BaseAddress(), CustomerCode = "care" });
        // Execute is only called once CanExecute turns true after the scanned text is set.
        app.Until(() => qrCode.ActivateCommand.CanExecute);
        qrCode.ActivateCommand.Execute();

        app.Until(() => app.Shell.CurrentPage is AnonymousLoggingConsentPage);
        app.Page<AnonymousLoggingConsentViewModel>().AcceptCommand.Execute();
        var settings = app.Services.GetRequiredService<IAppSettingsService>();
        // Settings and the selected account are read only after both the consent and the QR page
        // are gone.
        app.Until(() => app.Shell.CurrentPage is not AnonymousLoggingConsentPage and not QrCodeActivationPage);
        Assert.True(settings.AcceptedAnonymousLogging);
        var account = app.Services.GetRequiredService<IAccountService>().GetSelectedAccount()!;
        Assert.Equal(("Galbemex Care", "care"), (account.CompanyName, account.RoutingId));
    }

    [Fact]
    public void The_logging_consent_is_rejected_or_only_read_and_closed()
    {
        using var app = new TestApp();
        var settings = app.Services.GetRequiredService<IAppSettingsService>();
        settings.AcceptedAnonymousLogging = true;

        // The first pass, with false, answers by rejecting; the second, with true, only closes.
        // Each pass navigates a fresh view model.
        foreach (var showClose in new[] { false, true })
        {
            // Opened as the activation opens it; read only, it has its close button instead of the answers.
            var consent = new AnonymousLoggingConsentViewModel(app.Services.GetRequiredService<AnonymousLoggingConsentDomainModel>(), showClose);
            app.Run(() => app.Shell.GoToAsync<AnonymousLoggingConsentPage>(consent));
            (showClose ? consent.CloseCommand : consent.RejectCommand).Execute();
            app.Until(() => app.Shell.CurrentPage is not AnonymousLoggingConsentPage);
        }

        // The acceptance set to true at the start ends false after both passes, while the prompt
        // is recorded as shown.
        Assert.Equal((true, false), (settings.PromptedWithAnonymousLogging, settings.AcceptedAnonymousLogging));
    }

    [Fact]
    public void Three_wrong_PIN_codes_delay_the_verification_and_the_right_one_verifies_once_the_delay_is_over()
    {
        using var app = new TestApp();
        var presenter = app.Services.GetRequiredService<IPinCodePagePresenter>();
        var pinCodeSettings = app.Services.GetRequiredService<IPinCodeSettings>();
        pinCodeSettings.SetPinCode("1234");

        // The task is discarded so the test can type into the page while it is shown.
        _ = presenter.ShowPinCodeVerificationPageAsync(canBeClosed: true, onlyAllowPinCode: true);
        app.TypePinCode("0000", "0000", "0000");
        var delayed = app.Page<PinCodeVerificationViewModel>();
        app.Until(() => delayed.IsDelayed);
        Assert.False(delayed.PinCodeWidgetEnabled);
        // Three wrong "0000" codes push the delay more than 20 seconds past now.
        Assert.True(pinCodeSettings.GetInvalidPinCodeDelayUntilTimestamp() > DateTime.UtcNow.AddSeconds(20));

        // Moving the delay to one second in the past ends it without waiting for the real delay.
        pinCodeSettings.SetInvalidPinCodeDelayUntilTimestamp(DateTime.UtcNow.AddSeconds(-1));
        var verified = presenter.ShowPinCodeVerificationPageAsync(canBeClosed: true, onlyAllowPinCode: true);
        // Typing must go to the new verification page, so this waits until the current page's
        // BindingContext is no longer the delayed view model.
        app.Until(() => app.Shell.CurrentPage!.BindingContext != delayed);
        app.TypePinCode("1234");
        app.Until(() => verified.IsCompleted);
        // The right code gives VerificationResult.PinCode and resets the fail count to 0.
        Assert.Equal((VerificationResult.PinCode, 0), (verified.Result, pinCodeSettings.GetInvalidPinCodeFailCount()));
    }
}
