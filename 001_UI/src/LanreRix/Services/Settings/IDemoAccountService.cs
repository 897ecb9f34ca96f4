using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore.Entities;

namespace LanreRix.Services.Settings;

/// <summary>
///     The demo employer: chosen instead of a real employer, it puts the app in its demo state, where every service
///     works on the app's own demo data.
/// </summary>
public interface IDemoAccountService
{
    bool IsDemoAccountSelected { get; }

    IAppAccount? DemoAccount { get; }

    Task SelectDemoAccountAsync();

    Task RemoveDemoAccountAsync();
}
