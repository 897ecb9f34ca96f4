/*
 * Runs the app's lifecycle: the constructor applies the saved culture, starts the app-wide bus
 * handlers and builds the shell, in that order. OnStart then picks the first page from the account
 * state and checks the employer server's access on the way. OnSleep and OnResume set the app's
 * execution state and publish suspend and resume messages, the resume one carrying the time spent
 * in the background. StartAsync relies on the shell made in the constructor, since it navigates
 * through Shell.Current.
 */
using System;
using LanreRix.Configurations;
using LanreRix.ExtensionMethods;
using LanreRix.Services.ClientAccess;
using LanreRix.Services.Localization;
using LanreRix.Services.Navigation;
using LanreRix.Services.Settings;
using LanreRix.UI.MainShell;
using LanreRix.UI.MainShell.Factories;
using Microsoft.Extensions.DependencyInjection;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Data.Messages;
using Galbemex.Wfm.LanreRix.Logic.Messages;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore;
using Galbemex.Wfm.LanreRix.Logic.Services.PinCode;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.Enums;

namespace LanreRix;

public partial class App : Application
{
    /// <summary>
    /// These routes are the page class names that ViewDependency registers, so these strings must
    /// follow any rename of those classes.
    /// </summary>
    private const string WelcomePageRoute = "WelcomePage";
    private const string PinCodeVerificationPageRoute = "PinCodeVerificationPage";

    private readonly IServiceProvider _ServiceProvider;
    /// <summary>
    /// Local time of the last OnSleep; OnResume subtracts it from the current time to give the time
    /// spent in the background.
    /// </summary>
    private DateTime _SuspendedDateTime;

    public App(IServiceProvider serviceProvider)
    {
        ArgumentNullException.ThrowIfNull(serviceProvider);
        _ServiceProvider = serviceProvider;
        // The culture is applied before InitializeComponent, so it is in place before the XAML and
        // the shell are built.
        serviceProvider.GetRequiredService<ILocalizationService>().ApplySelectedCulture();

        InitializeComponent();

        MessageHandlers.Initialize(serviceProvider);
        // The shell must be the main page before OnStart, which navigates through Shell.Current.
        MainPage = serviceProvider.GetRequiredService<IAppShellFactory>().Create();
    }

    protected override async void OnStart()
    {
        await StartAsync(_ServiceProvider.GetRequiredService<IAppStates>());
    }

    // The first page by the app's state: the demo employer, else the selected account; without either the welcome
    // page (activation), with a PIN code its verification, else the main content.
    private async Task StartAsync(IAppStates appStates)
    {
        var accountService = _ServiceProvider.GetRequiredService<IAccountService>();
        // Accounts are loaded before the selected account is read below.
        await accountService.Initialize();

        var isDemo = _ServiceProvider.GetRequiredService<IDemoAccountService>().IsDemoAccountSelected;
        var hasAccount = accountService.GetSelectedAccount() != null;
        // With the demo account selected the state is Demo, whatever the account; without demo but
        // with a selected account it is Startup; with neither it is Registration.
        appStates.CurrentState = isDemo ? AppState.Demo : hasAccount ? AppState.Startup : AppState.Registration;

        // The demo account skips the access check, and without an account the check is skipped and
        // the welcome page is shown.
        if (!isDemo && (!hasAccount || !await HasClientAccessAsync(accountService)))
        {
            await Shell.Current!.GoToAsync(WelcomePageRoute);
        }
        else if (!isDemo && _ServiceProvider.GetService<IPinCodeSettings>()?.GetPinCodeIsCreated() == true)
        {
            // GetService allows PIN settings to be absent; then null is not equal to true and the
            // main content opens. A created PIN keeps the state at Unauthorized until it is
            // verified.
            appStates.CurrentState = AppState.Unauthorized;
            await Shell.Current!.GoToAsync(PinCodeVerificationPageRoute);
        }
        else
        {
            await _ServiceProvider.GetRequiredService<IAppNavigationFlowService>().GoToMainContentPageAsync();
        }
    }

    // The selected employer's server decides whether this version of the app may use it; when it refuses, the first
    // other employer with access is offered (the demo employer has no server), else the user is told that none has.
    private async Task<bool> HasClientAccessAsync(IAccountService accountService)
    {
        var clientAccessService = _ServiceProvider.GetRequiredService<IClientAccessService>();
        var selectedAccount = accountService.GetSelectedAccount()!;
        if (await clientAccessService.CheckClientAccessAsync(selectedAccount.OnPremiseUrl))
        {
            return true;
        }

        var demoGuid = _ServiceProvider.GetRequiredService<IDemoAccountService>().DemoAccount?.Guid;
        var accountWithAccess = await clientAccessService.GetFirstAccountWithAccess(accountService.AvailableAccounts.Where(account => account.Guid != demoGuid).ToList(), selectedAccount);
        if (accountWithAccess == null)
        {
            await clientAccessService.DisplayNoAvailableAccountsAlert();
            return false;
        }

        // Declining the offer returns false, which sends StartAsync to the welcome page.
        if (!await clientAccessService.DisplayTrySecondaryAccessAlert())
        {
            return false;
        }

        // The account changes only after the user accepts, and before true lets the start go on
        // with it.
        await accountService.ChangeSelectedAccountAsync(accountWithAccess.Guid);
        return true;
    }

    protected override void OnSleep()
    {
        _SuspendedDateTime = DateTime.Now;
        _ServiceProvider.GetRequiredService<IAppStates>().ExecutionState = AppExecutionStates.Background;
        Bus.Default.Publish(new ApplicationSuspendedMessage(_SuspendedDateTime));
    }

    protected override void OnResume()
    {
        _ServiceProvider.GetRequiredService<IAppStates>().ExecutionState = AppExecutionStates.Foreground;
        Bus.Default.Publish(new ApplicationResumedMessage(DateTime.Now - _SuspendedDateTime));
    }
}
