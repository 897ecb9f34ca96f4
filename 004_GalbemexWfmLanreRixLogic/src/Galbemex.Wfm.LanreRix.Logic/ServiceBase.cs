/*
 * Supplies derived services with the Guid of the currently selected account, which it reads from
 * the injected account service on every call.
 */
using System;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore;

namespace Galbemex.Wfm.LanreRix.Logic;

public abstract class ServiceBase
{
    private readonly IAccountService _AccountService;

    protected ServiceBase(IAccountService accountService)
    {
        _AccountService = accountService ?? throw new ArgumentNullException(nameof(accountService));
    }

    public string GetSelectedAccountGuid()
    {
        // When no account is selected, this throws NullReferenceException instead of returning
        // null.
        return (_AccountService.GetSelectedAccount() ?? throw new NullReferenceException()).Guid;
    }
}
