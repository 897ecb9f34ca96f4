/*
 * Contract for checking whether the app may use an employer's server, and for the alerts around
 * that; App uses it at start.
 */
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore.Entities;

namespace LanreRix.Services.ClientAccess;

public interface IClientAccessService
{
    Task<bool> CheckClientAccessAsync(string baseUrl);

    Task DisplayNoAccessAlert(string? companyName);

    Task<bool> DisplayTrySecondaryAccessAlert();

    Task DisplayNoAvailableAccountsAlert();

    Task<IAppAccount?> GetFirstAccountWithAccess(IList<IAppAccount> availableAccounts, IAppAccount selectedAccount);
}
