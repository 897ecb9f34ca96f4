/*
 * Reports that a real account exists whenever the account service returns a selected account, and
 * reports none when it returns null.
 */
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore;

namespace LanreRix.Services.Settings;

public sealed class RestAccountService : IRestAccountService
{
    private readonly IAccountService _AccountService;

    public RestAccountService(IAccountService accountService)
    {
        _AccountService = accountService ?? throw new ArgumentNullException(nameof(accountService));
    }

    public bool HasAccount => _AccountService.GetSelectedAccount() != null;
}
