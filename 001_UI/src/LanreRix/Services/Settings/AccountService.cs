/*
 * Keeps the phone's employer accounts in an AccountRepository and mirrors them into the
 * preferences. Each call that changes accounts (create, select, log out, update) first changes the
 * repository and then calls SaveAccounts, which writes the whole list as JSON and the selected
 * account's guid; reads go straight to the repository.
 */
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Logic.Repositories;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore.Entities;
using Galbemex.Wfm.LanreRix.Logic.Services.Settings;
using Galbemex.Wfm.LanreRix.ServiceLayer.Storage;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;

namespace LanreRix.Services.Settings;

/// <summary>
///     The employer accounts of this phone: kept by the <see cref="AccountRepository"/> (credentials in secure storage),
///     the list and the selected account saved to the preferences after each change.
/// </summary>
public sealed class AccountService : IAccountService
{
    private readonly AccountRepository _Repository;
    private readonly IAccountSettingsService _AccountSettingsService;

    public AccountService(IBus bus, IAccountStoreService accountStoreService, IAccountSettingsService accountSettingsService)
    {
        _AccountSettingsService = accountSettingsService ?? throw new ArgumentNullException(nameof(accountSettingsService));
        _Repository = new AccountRepository(bus, accountStoreService, accountSettingsService);
    }

    public Task Initialize() => _Repository.InitializeAsync();

    public IAppAccount? GetSelectedAccount() => _Repository.GetSelectedAccount();

    /// <summary>
    /// Returns a new list each time, so adding to or removing from it leaves the repository's
    /// accounts unchanged.
    /// </summary>
    public IList<IAppAccount> AvailableAccounts => _Repository.Accounts.Cast<IAppAccount>().ToList();

    public string? CreateAccount(string companyName, string onPremiseUrl, string accessToken, string refreshToken)
    {
        var guid = _Repository.CreateAccount(companyName, onPremiseUrl, accessToken, refreshToken);
        SaveAccounts();
        return guid;
    }

    public async Task ChangeSelectedAccountAsync(string accountGuid)
    {
        await _Repository.SetSelectedAccountAsync(accountGuid);
        SaveAccounts();
    }

    public async Task LogoutAccountAsync(string accountGuid)
    {
        await _Repository.RemoveAccountAsync(accountGuid);
        SaveAccounts();
    }

    public void LogoutAccounts()
    {
        // A copy is iterated, since each removal changes the repository's own account list.
        foreach (var account in _Repository.Accounts.ToList())
        {
            // Each removal is awaited synchronously, one after another; the preferences are
            // written once, after the last.
            _Repository.RemoveAccountAsync(account.Guid).GetAwaiter().GetResult();
        }

        SaveAccounts();
    }

    public void UpdateSelectedAccountInformation(Action<AccountEntity> updateAction)
    {
        _Repository.UpdateAccountInformation(updateAction);
        SaveAccounts();
    }

    private void SaveAccounts()
    {
        // Written under the key that AccountSettingsService.Accounts reads back.
        Preferences.Set(AccountSettingsService.AccountsKey, JsonConvert.SerializeObject(_Repository.Accounts));
        // With no account selected this passes null, which AccountSettingsService stores as an
        // empty string.
        _AccountSettingsService.SelectedAccountGuid = _Repository.GetSelectedAccount()?.Guid!;
    }
}
