using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Logic.Messages;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore.Entities;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Microsoft.Maui.Storage;

namespace LanreRix.Services.Settings;

/// <summary>
///     The demo employer, kept in the phone's preferences so that the app starts again in its demo state. It is an
///     employer account without a server, selected like any other, so that the services find an account.
/// </summary>
public sealed class AccountDemoService : IDemoAccountService
{
    private const string DemoAccountSelectedKey = "DemoAccountSelected";
    private const string DemoCompanyName = "Demo";
    // The demo employer has no server: this address and its tokens only fill the account's required fields.
    private const string DemoAddress = "demo";

    private readonly IAppStates _AppStates;
    private readonly IBus _Bus;
    private readonly IAccountService _AccountService;

    public AccountDemoService(IAppStates appStates, IBus bus, IAccountService accountService)
    {
        _AccountService = accountService ?? throw new ArgumentNullException(nameof(accountService));
        _AppStates = appStates ?? throw new ArgumentNullException(nameof(appStates));
        _Bus = bus ?? throw new ArgumentNullException(nameof(bus));
        // The demo state follows the selected account before the pages load its data: the demo employer selected (also
        // when another one is logged out) puts the app in it; another employer selected or activated, or none, leaves it.
        _Bus.Subscribe<SelectedAccountChangedMessage>(registration => registration.WithPriority(1).AsAction(OnSelectedAccountChanged));
    }

    /// <summary>
    /// Read at start so the app returns to its demo state after a restart; false when never set.
    /// </summary>
    public bool IsDemoAccountSelected => Preferences.Get(DemoAccountSelectedKey, false);

    /// <summary>
    /// Found by its name and placeholder address; null when no such account exists.
    /// </summary>
    public IAppAccount? DemoAccount =>
        _AccountService.AvailableAccounts.FirstOrDefault(account => account.CompanyName == DemoCompanyName && account.OnPremiseUrl == DemoAddress);

    public async Task SelectDemoAccountAsync()
    {
        // Reuses an existing demo account, so selecting the demo again never creates a second one.
        var demoAccountGuid = DemoAccount?.Guid ?? _AccountService.CreateAccount(DemoCompanyName, DemoAddress, DemoAddress, DemoAddress);
        await _AccountService.ChangeSelectedAccountAsync(demoAccountGuid!);
        // Published after the selection is saved, so subscribers know their data no longer matches
        // the selected account.
        _Bus.Publish(new DataOutOfSyncMessage());
    }

    public async Task RemoveDemoAccountAsync()
    {
        if (DemoAccount is { } demoAccount)
        {
            await _AccountService.LogoutAccountAsync(demoAccount.Guid);
        }

        _Bus.Publish(new DataOutOfSyncMessage());
    }

    private void OnSelectedAccountChanged(SelectedAccountChangedMessage message)
    {
        var isDemo = message.AccountGuid != null && message.AccountGuid == DemoAccount?.Guid;
        // Changes between two ordinary accounts leave the preference and the state alone. Only
        // entering or leaving the demo changes them.
        if (isDemo || IsDemoAccountSelected)
        {
            Preferences.Set(DemoAccountSelectedKey, isDemo);
            // Leaving the demo: no account selected means registration, and another account means
            // activated.
            _AppStates.CurrentState = isDemo ? AppState.Demo : message.AccountGuid == null ? AppState.Registration : AppState.Activated;
        }
    }
}
