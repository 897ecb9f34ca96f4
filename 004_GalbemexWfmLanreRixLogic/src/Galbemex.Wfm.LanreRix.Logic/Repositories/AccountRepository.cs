/*
 * Keeps the list of accounts and the selected account, and announces every change on the bus. The
 * constructor loads the accounts from a JSON string held by the settings service and picks the
 * stored selection or the first account, writing that choice back. It then subscribes to
 * property-change and access-token messages. InitializeAsync, when awaited, selects the first
 * account if none is selected and gives the account store the current guids. Creating, removing
 * and editing accounts change the shared list and then publish AccountInformationChangedMessage
 * with it. Dispose ends both subscriptions.
 */
using Newtonsoft.Json;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Core.ExtensionMethods;
using Galbemex.Wfm.LanreRix.Data.Messages;
using Galbemex.Wfm.LanreRix.Logic.Constants;
using Galbemex.Wfm.LanreRix.Logic.Messages;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore.Entities;
using Galbemex.Wfm.LanreRix.Logic.Services.Settings;
using Galbemex.Wfm.LanreRix.ServiceLayer.Storage;

namespace Galbemex.Wfm.LanreRix.Logic.Repositories;

public sealed class AccountRepository : IDisposable
{
    #region Fields

    private readonly IAccountStoreService _AccountStoreService;
    private readonly IAccountSettingsService _AccountSettingsService;
    private readonly IBus _Bus;
    /// <summary>
    /// Exposed directly through Accounts, so callers can add to it or remove from it too; entities
    /// in it are edited in place.
    /// </summary>
    private readonly IList<AccountEntity> _Accounts;
    private IDisposable? _AccountViewModelPropertyChangedMessageSubscription;
    private IDisposable? _NewAccessTokenAcquiredMessageSubscription;
    /// <summary>
    /// Null or an entry of _Accounts, so edits made through it show in Accounts.
    /// </summary>
    private AccountEntity? _SelectedAccount;

    #endregion

    #region Constructors

    public AccountRepository(IBus bus, IAccountStoreService accountStoreProvider, IAccountSettingsService accountSettingsService)
    {
        _AccountStoreService = accountStoreProvider ?? throw new ArgumentNullException(nameof(accountStoreProvider));
        _Bus = bus ?? throw new ArgumentNullException(nameof(bus));
        _AccountSettingsService = accountSettingsService ?? throw new ArgumentNullException(nameof(accountSettingsService));

        _Accounts = GetInitialAccountModels().ToList();
        // Must follow the load of _Accounts, because GetInitialAccount searches Accounts.
        _SelectedAccount = GetInitialAccount();
        SubscribeToMessages();
    }

    #endregion

    #region Initialization

    public async Task InitializeAsync()
    {
        if (_SelectedAccount == null && Accounts.Any())
        {
            await SetSelectedAccountAsync(Accounts.FirstOrDefault()?.Guid);
        }

        if (Accounts.Any())
        {
            // Passes the guids of all listed accounts; skipped when the list is empty.
            await _AccountStoreService.RemoveUnusedAccountsFromSecureStorage(Accounts.Select(a => a.Guid));
        }
    }

    #endregion

    #region Private Methods

    private void SubscribeToMessages()
    {
        _AccountViewModelPropertyChangedMessageSubscription = _Bus.Subscribe<AccountViewModelPropertyChangedMessage>(PublishAccountInformationChangedMessage);
        _NewAccessTokenAcquiredMessageSubscription = _Bus.Subscribe<NewAccessTokenAcquiredMessage>(OnAccessTokenAcquiredMessage);
    }

    private void UnsubscribeFromMessages()
    {
        _AccountViewModelPropertyChangedMessageSubscription?.Dispose();
        _AccountViewModelPropertyChangedMessageSubscription = null;
        _NewAccessTokenAcquiredMessageSubscription?.Dispose();
        _NewAccessTokenAcquiredMessageSubscription = null;
    }

    /// <summary>
    /// Sets the named property by reflection on each account whose guid matches, then publishes the
    /// whole list even if none matched. An unknown property name is ignored. The value is a string,
    /// so SetValue throws for a property of another type.
    /// </summary>
    private void PublishAccountInformationChangedMessage(AccountViewModelPropertyChangedMessage accountViewModel)
    {
        Accounts
            .Where(account => account.Guid == accountViewModel.Guid)
            .ForEach(account =>
            {
                var propertyInfo = typeof(AccountEntity).GetProperty(accountViewModel.PropertyName);
                if (propertyInfo != null)
                {
                    propertyInfo.SetValue(account, accountViewModel.PropertyValue);
                }
            });

        _Bus.Publish(new AccountInformationChangedMessage(Accounts));
    }

    private IEnumerable<AccountEntity> GetInitialAccountModels()
    {
        var accounts = _AccountSettingsService.Accounts;
        // Blank settings give an empty array, and JSON "null" deserializes to null and becomes an
        // empty list; the constructor's ToList makes either one mutable.
        return string.IsNullOrWhiteSpace(accounts)
            ? Array.Empty<AccountEntity>()
            : JsonConvert.DeserializeObject<List<AccountEntity>>(accounts) ?? new List<AccountEntity>();
    }

    private void OnAccessTokenAcquiredMessage(NewAccessTokenAcquiredMessage message)
    {
        // With no selected account the new token is dropped.
        if (_SelectedAccount == null)
        {
            return;
        }
        
        _SelectedAccount.AccessToken = message.AccessToken;
    }

    private AccountEntity? GetInitialAccount()
    {
        var initialAccountGuid = _AccountSettingsService.SelectedAccountGuid;
        var selectedAccount = Accounts.FirstOrDefault(a => a.Guid == initialAccountGuid) ??
                              Accounts.FirstOrDefault();
        // Example: the stored guid is not among accounts A and B, so A is selected and A's guid is
        // saved. With no accounts, null is saved.
        _AccountSettingsService.SelectedAccountGuid = selectedAccount?.Guid;
        return selectedAccount;
    }

    #endregion

    #region Public Methods

    public AccountEntity? GetSelectedAccount()
    {
        return _SelectedAccount;
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Returns the backing list itself, not a copy.
    /// </summary>
    public IList<AccountEntity> Accounts => _Accounts;

    #endregion

    #region Public Methods

    /// <summary>
    /// Company name, URL and access token must be non-blank, and whitespace also raises
    /// ArgumentNullException; refreshToken is not checked. Credentials are saved under a new guid
    /// before the entity is added, then AccountAddedMessage and the updated list are published. The
    /// new account is not selected.
    /// </summary>
    public string CreateAccount(string companyName, string onPremiseUrl, string accessToken, string refreshToken)
    {
        if (string.IsNullOrWhiteSpace(companyName))
        {
            throw new ArgumentNullException(nameof(companyName));
        }

        if (string.IsNullOrWhiteSpace(onPremiseUrl))
        {
            throw new ArgumentNullException(nameof(onPremiseUrl));
        }

        if (string.IsNullOrWhiteSpace(accessToken))
        {
            throw new ArgumentNullException(nameof(accessToken));
        }


        var guid = CreateNewGuid();

        var accountEntity = new AccountEntity
        {
            Guid = guid,
            CompanyName = companyName,
            OnPremiseUrl = onPremiseUrl,
            AccessToken = accessToken,
        };

        // The access token stays only on the entity; the credential store gets company name,
        // refresh token and URL.
        var credentials = new Dictionary<string, string>
        {
            { CredentialStorageKeys.CompanyName, companyName },
            { CredentialStorageKeys.RefreshToken, refreshToken },
            { CredentialStorageKeys.WebApiUrl, onPremiseUrl }
        };

        _AccountStoreService.SaveCredentials(guid, credentials);

        _Accounts.Add(accountEntity);

        _Bus.Publish(new AccountAddedMessage(guid));
        _Bus.Publish(new AccountInformationChangedMessage(Accounts));

        return guid;
    }

    private string CreateNewGuid()
    {
        var guid = Guid.NewGuid().ToString();
        // Draws again until the guid matches no existing account guid.
        while (_Accounts.Any(a => a.Guid == guid))
        {
            guid = Guid.NewGuid().ToString();
        }

        return guid;
    }

    /// <summary>
    /// Returns false for an unknown guid. On success it deletes the credentials and selects the
    /// first remaining account, even if another account was selected before, or null when none
    /// remain.
    /// </summary>
    public async Task<bool> RemoveAccountAsync(string accountGuid)
    {
        var account = _Accounts.FirstOrDefault(a => a.Guid == accountGuid);
        if (account == null)
        {
            return false;
        }

        if (!_Accounts.Remove(account))
        {
            return false;
        }

        _AccountStoreService.DeleteCredentials(account.Guid);

        await SetSelectedAccountAsync(_Accounts.FirstOrDefault()?.Guid);

        // The removal message names the account by Description, or by CompanyName when Description
        // is blank.
        var namedAccount = string.IsNullOrWhiteSpace(account.Description) ? account.CompanyName : account.Description;
        _Bus.Publish(new AccountRemovedMessage(account.Guid, namedAccount!));
        _Bus.Publish(new AccountInformationChangedMessage(Accounts));

        return true;
    }

    public void UpdateAccountInformation(Action<AccountEntity> updateAction)
    {
        if (updateAction == null)
        {
            throw new ArgumentNullException(nameof(updateAction));
        }

        // A null action still throws above; with no selection nothing runs and nothing is
        // published.
        if (_SelectedAccount == null)
        {
            return;
        }

        updateAction(_SelectedAccount);
        _Bus.Publish(new AccountInformationChangedMessage(Accounts));
    }

    /// <summary>
    /// A blank guid clears the selection. An unknown guid falls back to the first account, so "x"
    /// with accounts A and B selects A; only an empty list clears it. Every path publishes
    /// SelectedAccountChangedMessage, even when the selection is unchanged, and the task is always
    /// already completed.
    /// </summary>
    public Task SetSelectedAccountAsync(string? accountGuid)
    {
        if (string.IsNullOrWhiteSpace(accountGuid))
        {
            _SelectedAccount = null;
            _Bus.Publish(new SelectedAccountChangedMessage(null));
            return Task.CompletedTask;
        }

        var account = _Accounts.FirstOrDefault(a => a.Guid == accountGuid) ??
                      _Accounts.FirstOrDefault();

        if (account == null)
        {
            _SelectedAccount = null;
            _Bus.Publish(new SelectedAccountChangedMessage(null));
            return Task.CompletedTask;
        }

        _SelectedAccount = account;
        _Bus.Publish(new SelectedAccountChangedMessage(account));
        
        return Task.CompletedTask;
    }

    #endregion

    #region IDisposable Support

    public void Dispose()
    {
        // Both handles are set to null, so a second Dispose does nothing more.
        UnsubscribeFromMessages();
    }

    #endregion
}
