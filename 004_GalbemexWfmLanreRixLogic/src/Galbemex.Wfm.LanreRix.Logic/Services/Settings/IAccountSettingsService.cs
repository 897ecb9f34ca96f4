/*
 * Account settings: a read-only accounts string and a settable selected-account GUID.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.Settings;

public interface IAccountSettingsService
{
    string Accounts { get; }
    string SelectedAccountGuid { get; set; }
}
