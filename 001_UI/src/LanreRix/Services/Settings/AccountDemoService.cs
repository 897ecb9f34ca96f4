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
    }

    public bool IsDemoAccountSelected => Preferences.Get(DemoAccountSelectedKey, false);

    public async Task SelectDemoAccountAsync()
    {
        var demoAccount = FindDemoAccount()?.Guid ?? _AccountService.CreateAccount(DemoCompanyName, DemoAddress, DemoAddress, DemoAddress);
        _AppStates.CurrentState = AppState.Demo;
        await _AccountService.ChangeSelectedAccountAsync(demoAccount!);
        Preferences.Set(DemoAccountSelectedKey, true);
        _Bus.Publish(new DataOutOfSyncMessage());
    }

    public async Task RemoveDemoAccountAsync()
    {
        if (FindDemoAccount() is { } demoAccount)
        {
            await _AccountService.LogoutAccountAsync(demoAccount.Guid);
        }

        Preferences.Remove(DemoAccountSelectedKey);
        _AppStates.CurrentState = AppState.Registration;
        _Bus.Publish(new DataOutOfSyncMessage());
    }

    private IAppAccount? FindDemoAccount() =>
        _AccountService.AvailableAccounts.FirstOrDefault(account => account.CompanyName == DemoCompanyName && account.OnPremiseUrl == DemoAddress);
}
