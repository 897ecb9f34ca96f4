using System;
using LanreRix.Configurations;
using LanreRix.UI.MainShell;
using LanreRix.UI.MainShell.Factories;
using Microsoft.Extensions.DependencyInjection;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Data.Messages;
using Galbemex.Wfm.LanreRix.Logic.Messages;

namespace LanreRix;

public partial class App : Application
{
    private DateTime _SuspendedDateTime;

    public App(IServiceProvider serviceProvider)
    {
        ArgumentNullException.ThrowIfNull(serviceProvider);

        InitializeComponent();

        MessageHandlers.Initialize(serviceProvider);
        MainPage = serviceProvider.GetService<IAppShellFactory>()?.Create() ?? new AppShell();
    }

    protected override void OnSleep()
    {
        _SuspendedDateTime = DateTime.Now;
        Bus.Default.Publish(new ApplicationSuspendedMessage(_SuspendedDateTime));
    }

    protected override void OnResume()
    {
        Bus.Default.Publish(new ApplicationResumedMessage(DateTime.Now - _SuspendedDateTime));
    }
}
