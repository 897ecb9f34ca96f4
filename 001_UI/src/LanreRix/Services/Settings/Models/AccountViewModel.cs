using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore.Entities;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.UI.BaseClasses.ComponentModel;

namespace LanreRix.Services.Settings.Models;

/// <summary>
///     An employer account as a row of the settings: the selected one, another one to switch to, or the demo employer.
/// </summary>
public sealed class AccountViewModel : AppViewModelBase
{
    public AccountViewModel(IAppAccount account, bool isSelected, bool isDemo, Func<AccountViewModel, Task> selectAsActiveAccount,
        Func<AccountViewModel, Task> showMenu, IOwnerContext? ownerContext = null)
        : base(ownerContext)
    {
        ArgumentNullException.ThrowIfNull(selectAsActiveAccount);
        ArgumentNullException.ThrowIfNull(showMenu);
        Account = account ?? throw new ArgumentNullException(nameof(account));
        IsSelected = isSelected;
        IsDemo = isDemo;

        SelectAccountAsActiveAccountCommand = Command(nameof(SelectAccountAsActiveAccountCommand), async () => await selectAsActiveAccount(this));
        ShowMenuCommand = Command(nameof(ShowMenuCommand), async () => await showMenu(this));
    }

    public IAppAccount Account { get; }

    public string Guid => Account.Guid;

    public string CompanyName => Account.CompanyName;

    // The name the user knows the employer by: its description where it has one, else the company's name.
    public string CustomName => string.IsNullOrWhiteSpace(Account.Description) ? Account.CompanyName : Account.Description;

    public bool IsSelected { get; }

    public bool IsDemo { get; }

    public ICommand SelectAccountAsActiveAccountCommand { get; }

    public ICommand ShowMenuCommand { get; }
}
