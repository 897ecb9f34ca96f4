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
        var connection = app.GoTo<ManualConnectionViewModel>("ManualConnectionPage");

        connection.ManualUrl = global::Backend.BackendServer.BaseAddress(server);
        app.Until(() => connection.ConnectCommand.CanExecute);
        connection.ConnectCommand.Execute();

        var accounts = app.Services.GetRequiredService<IAccountService>();
        app.Until(() => accounts.GetSelectedAccount() != null);
        Assert.Equal(new Uri(global::Backend.BackendServer.BaseAddress(server)).Host, accounts.GetSelectedAccount()!.CompanyName);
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
            Assert.Equal(VerificationResult.Manual, verified);
            Assert.Equal(0, pinCodeSettings.GetInvalidPinCodeFailCount());
        }
        finally
        {
            SynchronizationContext.SetSynchronizationContext(previous);
        }
    }
}
