using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Logic.Messages;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Microsoft.Maui.Storage;

namespace LanreRix.Services.Settings;

/// <summary>
///     The demo employer, kept in the phone's preferences so that the app starts again in its demo state.
/// </summary>
public sealed class AccountDemoService : IDemoAccountService
{
    private const string DemoAccountSelectedKey = "DemoAccountSelected";

    private readonly IAppStates _AppStates;
    private readonly IBus _Bus;

    public AccountDemoService(IAppStates appStates, IBus bus)
    {
        _AppStates = appStates ?? throw new ArgumentNullException(nameof(appStates));
        _Bus = bus ?? throw new ArgumentNullException(nameof(bus));
    }

    public bool IsDemoAccountSelected => Preferences.Get(DemoAccountSelectedKey, false);

    public Task SelectDemoAccountAsync()
    {
        Preferences.Set(DemoAccountSelectedKey, true);
        _AppStates.CurrentState = AppState.Demo;
        _Bus.Publish(new DataOutOfSyncMessage());
        return Task.CompletedTask;
    }

    public Task RemoveDemoAccountAsync()
    {
        Preferences.Remove(DemoAccountSelectedKey);
        _AppStates.CurrentState = AppState.Registration;
        _Bus.Publish(new DataOutOfSyncMessage());
        return Task.CompletedTask;
    }
}
