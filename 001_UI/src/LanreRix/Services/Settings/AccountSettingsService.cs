using Galbemex.Wfm.LanreRix.Logic.Services.Settings;
using Microsoft.Maui.Storage;

namespace LanreRix.Services.Settings;

/// <summary>
///     The accounts (without their credentials, as JSON) and the selected one, in the phone's preferences.
/// </summary>
public sealed class AccountSettingsService : IAccountSettingsService
{
    public const string AccountsKey = nameof(Accounts);

    public string Accounts => Preferences.Get(AccountsKey, string.Empty);

    public string SelectedAccountGuid
    {
        get => Preferences.Get(nameof(SelectedAccountGuid), string.Empty);
        set => Preferences.Set(nameof(SelectedAccountGuid), value ?? string.Empty);
    }
}
