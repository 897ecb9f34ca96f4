/*
 * Contract for managing stored accounts: initializing, listing, creating, selecting, logging out
 * one account or all of them, and editing the selected account. Accounts are read as IAppAccount,
 * but edits go through AccountEntity.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore.Entities;

namespace Galbemex.Wfm.LanreRix.Logic.Services.AccountStore;

public interface IAccountService
{
    Task Initialize();
    IAppAccount? GetSelectedAccount();
    IList<IAppAccount> AvailableAccounts { get; }
    /// <summary>
    /// Returns a nullable string, so callers must handle a null result.
    /// </summary>
    string? CreateAccount(string companyName, string onPremiseUrl, string accessToken, string refreshToken);
    Task ChangeSelectedAccountAsync(string accountGuid);
    Task LogoutAccountAsync(string accountGuid);
    void LogoutAccounts();
    /// <summary>
    /// Callers change the selected account by passing an Action over AccountEntity; the entity
    /// itself is not returned.
    /// </summary>
    void UpdateSelectedAccountInformation(Action<AccountEntity> updateAction);
}
