using CommunityToolkit.Mvvm.Input;
using Galbemex.Wfm.LanreRix.Logic.Config;
using Galbemex.Wfm.LanreRix.Logic.Configurations;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore;
using Galbemex.Wfm.LanreRix.Logic.Services.Biometry;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.Enums;
using Galbemex.Wfm.Mvvm.Debugging;
using LanreRix.Services.PinCode;
using LanreRix.Services.Security;
using LanreRix.Services.Settings;
using LanreRix.Tests.Backend;
using LanreRix.Tests.Logic;
using LanreRix.Tests.Start;
using LanreRix.UI.Pages.Activation.ViewModels;
using LanreRix.UI.Pages.PinCode.DomainModels;
using LanreRix.UI.Pages.PinCode.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Storage;
using LanreRix.UI.Pages.Activation;
using LanreRix.UI.Pages.Activation.Models;
using Newtonsoft.Json;
using System.Reflection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using LanreRix.Pages;
using LanreRix.UI.Pages.Rooted;
using LanreRix.UI.Pages.PinCode;
using Galbemex.Wfm.LanreRix.Logic.Enums;
using Galbemex.Wfm.LanreRix.Logic.Services.PinCode;

namespace LanreRix.Tests.Activation;

/// <summary>Welcome, activation and PIN code: the demo employer, activation against the server, creating and verifying a PIN code.</summary>
[Collection(AppCollection.Name)]
public class ActivationTests
{
    // The view models live on the UI thread: its queue is pumped until the condition holds.
    private static void RunUntil(QueueBasedSynchronizationContext uiThread, Func<bool> condition)
    {
        var until = DateTime.UtcNow.AddSeconds(10);
        while (!condition() && DateTime.UtcNow < until)
        {
            uiThread.Run(20);
        }

        Assert.True(condition());
    }

    // Types the PIN code digit by digit, as the user does, each digit handled before the next.
    private static void Type(QueueBasedSynchronizationContext uiThread, PinCodeBaseViewModel viewModel, string pinCode)
    {
        for (var length = 1; length <= pinCode.Length; length++)
        {
            viewModel.PinCodeValue = pinCode[..length];
            uiThread.Run(150);
        }
    }

    [Fact]
    public void Demo_mode_is_entered_from_the_welcome_page()
    {
        using var app = new TestApp(demo: false);
        var welcome = app.GoTo<WelcomePageViewModel>("WelcomePage");

        app.Run(() => ((IAsyncRelayCommand)welcome.GoToDemoModeCommand).ExecuteAsync(null));

        Assert.Equal(AppState.Demo, app.Services.GetRequiredService<IAppStates>().CurrentState);
        Assert.Equal("MyShiftsCalendarPage", app.Shell.CurrentPage!.GetType().Name);
    }

    [Fact]
    public async Task Manual_connection_to_the_server_creates_the_account()
    {
        await using var server = global::Backend.BackendServer.Start(Path.Combine(AppContext.BaseDirectory, "seed.json"));
        using var app = new TestApp(demo: false);

        app.Connect(server);

        var accounts = app.Services.GetRequiredService<IAccountService>();
        Assert.Equal(new Uri(global::Backend.BackendServer.BaseAddress(server)).Host, accounts.GetSelectedAccount()!.CompanyName);
    }

    [Fact]
    public void A_rejected_privacy_policy_returns_to_welcome_an_accepted_one_leads_to_the_activation_methods_and_help()
    {
        using var app = new TestApp(demo: false);
        var welcome = app.GoTo<WelcomePageViewModel>("WelcomePage");
        var settings = app.Services.GetRequiredService<IAppSettingsService>();

        welcome.GoToActivationWizardCommand.Execute(null);
        app.Until(() => app.Shell.CurrentPage is PrivacyPolicyPage);
        app.Page<PrivacyPolicyViewModel>().RejectCommand.Execute();
        app.Until(() => app.Shell.CurrentPage is WelcomePage);
        Assert.False(settings.AcceptedUserPolicyAgreement);

        welcome.GoToActivationWizardCommand.Execute(null);
        app.Until(() => app.Shell.CurrentPage is PrivacyPolicyPage);
        app.Page<PrivacyPolicyViewModel>().AcceptCommand.Execute();
        app.Until(() => app.Shell.CurrentPage is DeviceRegistrationPage);
        Assert.True(settings.AcceptedUserPolicyAgreement);

        app.Page<DeviceRegistrationViewModel>().GoToHelpPageCommand.Execute();
        app.Until(() => app.Shell.CurrentPage is ActivationHelpPage);
        Assert.False(string.IsNullOrEmpty(app.Page<HelpViewModel>().DemoModeContent));
    }

    [Fact]
    public void The_rooted_device_notice_is_shown_by_its_route()
    {
        using var app = new TestApp(demo: false);

        app.Run(() => app.Shell.GoToAsync("RootedDevicePage"));

        Assert.IsType<RootedDevicePage>(app.Shell.CurrentPage);
    }

    [Fact]
    public void Reset_settings_forgets_the_accepted_policy_and_entering_the_app_with_an_account_activates_it()
    {
        using var app = new TestApp();
        var welcome = app.GoTo<WelcomePageViewModel>("WelcomePage");
        var settings = app.Services.GetRequiredService<IAppSettingsService>();
        settings.AcceptedUserPolicyAgreement = true;

        welcome.ClearSettingsCommand.Execute(null);
        Assert.False(settings.AcceptedUserPolicyAgreement);

        welcome.GoToMainPageCommand.Execute(null);
        app.Until(() => app.Shell.CurrentPage is not WelcomePage);
        Assert.Equal(AppState.Activated, app.Services.GetRequiredService<IAppStates>().CurrentState);
    }

    [Fact]
    public async Task The_scanned_QR_code_activates_against_the_server_and_the_logging_consent_is_asked()
    {
        await using var server = TestApp.StartServer("\"allowUsageAndErrorReportingToThirdParty\": false", "\"allowUsageAndErrorReportingToThirdParty\": true");
        using var app = new TestApp(demo: false);
        var qrCode = app.GoTo<QrCodeActivationViewModel>("QrCodeActivationPage");

        qrCode.ScannedText = JsonConvert.SerializeObject(new QrCodeResult
            { CompanyName = "Galbemex Care", OnPremiseUrl = global::Backend.BackendServer.BaseAddress(server), CustomerCode = "care" });
        app.Until(() => qrCode.ActivateCommand.CanExecute);
        qrCode.ActivateCommand.Execute();

        app.Until(() => app.Shell.CurrentPage is AnonymousLoggingConsentPage);
        app.Page<AnonymousLoggingConsentViewModel>().AcceptCommand.Execute();
        var settings = app.Services.GetRequiredService<IAppSettingsService>();
        app.Until(() => app.Shell.CurrentPage is not AnonymousLoggingConsentPage and not QrCodeActivationPage);
        Assert.True(settings.AcceptedAnonymousLogging);
        var account = app.Services.GetRequiredService<IAccountService>().GetSelectedAccount()!;
        Assert.Equal(("Galbemex Care", "care"), (account.CompanyName, account.RoutingId));
    }

    [Fact]
    public async Task The_PIN_code_pages_create_it_then_the_fingerprint_unlocks_the_start_and_a_forgotten_one_is_explained()
    {
        await using var server = global::Backend.BackendServer.Start(Path.Combine(AppContext.BaseDirectory, "seed.json"));
        using var app = new TestApp(demo: false);
        app.Connect(server);
        var presenter = app.Services.GetRequiredService<IPinCodePagePresenter>();
        var pinCodeSettings = app.Services.GetRequiredService<IPinCodeSettings>();

        var created = presenter.ShowPinCodeCreationPageAsync(canBeClosed: true);
        app.Until(() => app.Shell.CurrentPage is PinCodeCreationPage);
        var creation = app.Page<PinCodeCreationViewModel>();
        foreach (var _ in new[] { 1, 2 })
        {
            app.Until(() => creation.PinCodeValue == string.Empty);
            for (var length = 1; length <= 4; length++)
            {
                creation.PinCodeValue = "2468"[..length];
                app.Run(() => Task.Delay(150));
            }
        }

        app.Until(() => created.IsCompleted);
        Assert.True(created.Result);
        Assert.True(pinCodeSettings.GetPinCodeIsCreated());

        // The phone starts again with the PIN code: it is unlocked with the fingerprint.
        pinCodeSettings.SetBiometricMethod(BiometricOptions.Fingerprint);
        app.Restart();
        app.Until(() => app.Shell.CurrentPage is PinCodeVerificationPage);
        var unlock = app.Page<PinCodeVerificationViewModel>();
        unlock.ShowFingerprintDialogCommand.Execute();
        app.Until(() => app.Shell.CurrentPage is not PinCodeVerificationPage);
        Assert.Equal(VerificationResult.Fingerprint, unlock.PinCodeVerificationResult);

        _ = presenter.ShowPinCodeVerificationPageAsync(canBeClosed: true, onlyAllowPinCode: true);
        app.Until(() => app.Shell.CurrentPage is PinCodeVerificationPage);
        app.Page<PinCodeVerificationViewModel>().NavigateToForgotPinCodePageCommand.Execute();
        app.Until(() => app.Shell.CurrentPage is ForgottenPinCodePage);
    }

    [Fact]
    public void A_created_PIN_code_verifies_and_wrong_ones_delay()
    {
        Preferences.Clear();
        var uiThread = new QueueBasedSynchronizationContext();
        var previous = SynchronizationContext.Current;
        SynchronizationContext.SetSynchronizationContext(uiThread);
        try
        {
            var settings = new AppSettingsService();
            var pinCodeSettings = new PinCodeSettings(settings, new CryptographyService(), Fake.Of<IAccountService>(_ => null), Fake.Of<IConfigService>(_ => null));
            var biometricVerification = Fake.Of<IBiometricVerificationService>(_ => null);
            var biometricAvailability = Fake.Of<IBiometricAvailabilityService>(_ => null);

            bool? created = null;
            var creation = new PinCodeCreationViewModel(new PinCodeCreationDomainModel(settings, pinCodeSettings, biometricVerification, biometricAvailability)
                { PageCallbackAction = result => created = result }, canBeClosed: false);
            Type(uiThread, creation, "1234");
            RunUntil(uiThread, () => creation.IsConfirming);
            Type(uiThread, creation, "1234");
            RunUntil(uiThread, () => created != null);
            Assert.True(created);
            Assert.True(pinCodeSettings.GetPinCodeIsCreated());

            PinCodeVerificationViewModel Verification(Action<VerificationResult> callback) => new(
                new PinCodeVerificationDomainModel(new AppStates(), settings, pinCodeSettings, new CryptographyService(), biometricVerification, biometricAvailability)
                    { PageCallbackAction = callback }, canBeClosed: false, ignoreTooManyAttemptsDelay: false);

            var verification = Verification(_ => { });
            for (var attempt = 1; attempt <= 3; attempt++)
            {
                Type(uiThread, verification, "0000");
                RunUntil(uiThread, () => verification.PinCodeValue == string.Empty && verification.ErrorMessageVisible);
            }

            Assert.True(verification.IsDelayed);
            Assert.False(verification.PinCodeWidgetEnabled);
            Assert.True(pinCodeSettings.GetInvalidPinCodeDelayUntilTimestamp() > DateTime.UtcNow.AddSeconds(20));

            pinCodeSettings.SetInvalidPinCodeDelayUntilTimestamp(DateTime.UtcNow.AddSeconds(-1));
            VerificationResult? verified = null;
            verification = Verification(result => verified = result);
            Type(uiThread, verification, "1234");
            RunUntil(uiThread, () => verification.IsVerified);
            Assert.Equal(VerificationResult.PinCode, verified);
            Assert.Equal(0, pinCodeSettings.GetInvalidPinCodeFailCount());
        }
        finally
        {
            SynchronizationContext.SetSynchronizationContext(previous);
        }
    }
}
