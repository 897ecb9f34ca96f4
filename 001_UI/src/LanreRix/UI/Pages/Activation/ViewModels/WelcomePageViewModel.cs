/*
 * Backs the welcome page with four commands: enter the app with the selected account, enter demo
 * mode, start activation, and clear settings. Entering the app sets the Activated state, publishes
 * a data-out-of-sync message, refreshes API resources and then opens the main content page.
 * Activation shows the privacy policy first unless it was already accepted, and continues to
 * device registration only after acceptance. Services needed only for some commands are resolved
 * from the service provider when the command runs.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using LanreRix.ExtensionMethods;
using LanreRix.Services.Navigation;
using LanreRix.Services.Settings;
using LanreRix.UI.Mvvm;
using Microsoft.Extensions.DependencyInjection;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Logic.Messages;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;

namespace LanreRix.UI.Pages.Activation.ViewModels;

public sealed class WelcomePageViewModel : AppObservablePage
{
    private readonly IServiceProvider _ServiceProvider;
    private readonly IAppSettingsService _AppSettings;
    private readonly IAppStates _AppStates;
    private readonly IAppNavigationFlowService _NavigationFlowService;
    private readonly IApiResourceService _ApiResourceService;


    public WelcomePageViewModel(IServiceProvider serviceProvider, IAppNavigationFlowService navigationFlowService, IAppSettingsService appSettings, IApiResourceService apiResourceService , IAppStates appStates)
    {
        _ServiceProvider = serviceProvider;
        _AppSettings = appSettings ?? throw new ArgumentNullException(nameof(appSettings));
        _AppStates = appStates ?? throw new ArgumentNullException(nameof(appStates));
        _NavigationFlowService = navigationFlowService ?? throw new ArgumentNullException(nameof(navigationFlowService));
        _ApiResourceService = apiResourceService ?? throw new ArgumentNullException(nameof(apiResourceService));
        // The IsAccountSelected predicate is evaluated whenever the command checks CanExecute, so
        // the main page command is disabled while no account is selected.
        GoToMainPageCommand = new AsyncRelayCommand(GoToMainPageCommandActivation, () => IsAccountSelected);
        GoToActivationWizardCommand = new AsyncRelayCommand(GoToActivationWizardCommandAction);
        // Bound to the constructor argument directly, so it clears the same settings service
        // stored in _AppSettings.
        ClearSettingsCommand = new RelayCommand(appSettings.ClearAllSettings);
        GoToDemoModeCommand = new AsyncRelayCommand(GoToDemoModeCommandAction);
    }

    private async Task GoToDemoModeCommandAction()
    {
        // A demo account is selected first, so the refresh and the main page use that account.
        await _ServiceProvider.GetRequiredService<IDemoAccountService>().SelectDemoAccountAsync();
        await _ApiResourceService.RefreshAsync(CancellationToken.None);
        await _NavigationFlowService.GoToMainContentPageAsync();
    }

    private async Task GoToMainPageCommandActivation()
    {
        // The state changes before the message is published, so subscribers that react to the
        // message already see the Activated state.
        _AppStates.CurrentState = AppState.Activated;
        await Bus.Default.PublishAsync(new DataOutOfSyncMessage());
        await _ApiResourceService.RefreshAsync(CancellationToken.None);
        // Navigation waits for the refresh, so the main page opens only after resources have been
        // reloaded.
        await _NavigationFlowService.GoToMainContentPageAsync();
    }

    private async Task GoToActivationWizardCommandAction()
    {
        // Set before either branch, so the state remains ActivationProcess even if the user later
        // rejects the policy.
        _AppStates.CurrentState = AppState.ActivationProcess;

        if (_AppSettings.AcceptedUserPolicyAgreement)
        {
            await Shell.Current.GoToAsync<DeviceRegistrationPage>(null);
        }
        else
        {
            var viewModel = new PrivacyPolicyViewModel(_ServiceProvider);
            await Shell.Current.GoToAsync<PrivacyPolicyPage>(viewModel);

            // Suspends until the privacy policy page reports accept or reject, after it has
            // navigated back here.
            await viewModel.CompletedTask;

            // The setting is read again rather than trusting the task, so a rejection leaves the
            // user on the welcome page.
            if (_AppSettings.AcceptedUserPolicyAgreement)
            {
                await Shell.Current.GoToAsync<DeviceRegistrationPage>(null);
            }
        }
    }

    // Entering the app is offered only with a selected account: its pages read that account's data.
    public bool IsAccountSelected => _ServiceProvider.GetRequiredService<IAccountService>().GetSelectedAccount() != null;

    public ICommand GoToMainPageCommand { get; }
    public ICommand GoToActivationWizardCommand { get; }

    public ICommand ClearSettingsCommand { get; }

    public ICommand GoToDemoModeCommand { get; }
}
