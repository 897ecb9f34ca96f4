using System.Reflection;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.Mvvm.Debugging;
using LanreRix.Services.Settings;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace LanreRix.Tests.Settings;

/// <summary>The app started on a clean bus in demo mode, its view models' work pumped on a UI thread as the phone does.</summary>
internal sealed class SettingsApp : IDisposable
{
    private readonly QueueBasedSynchronizationContext _UiThread = new();
    private readonly SynchronizationContext? _Previous = SynchronizationContext.Current;

    public SettingsApp()
    {
        typeof(Bus).GetMethod("ClearSubscribers", BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(Bus.Default, null);
        SynchronizationContext.SetSynchronizationContext(_UiThread);
        var app = MauiProgram.CreateMauiApp();
        Services = app.Services;
        // The demo employer is chosen before the shell's first page asks for the selected account's data.
        Run(() => Services.GetRequiredService<IDemoAccountService>().SelectDemoAccountAsync());
        Window = app.Services.GetRequiredService<IApplication>().CreateWindow(null);
        Window.Created();
        Shell = Assert.IsAssignableFrom<Shell>(Application.Current!.MainPage);
    }

    public IServiceProvider Services { get; }

    public Shell Shell { get; }

    public IWindow Window { get; }

    public T GoTo<T>(string route) where T : class
    {
        Run(() => Shell.GoToAsync(route));
        return Assert.IsAssignableFrom<T>(Shell.CurrentPage!.BindingContext);
    }

    public void Run(Func<Task> action)
    {
        var task = action();
        Until(() => task.IsCompleted);
        task.GetAwaiter().GetResult();
    }

    public void Until(Func<bool> condition)
    {
        var deadline = DateTime.UtcNow.AddSeconds(20);
        while (!condition())
        {
            Assert.True(DateTime.UtcNow < deadline, "the page did not show it in time");
            _UiThread.Run(20);
        }
    }

    public void Dispose() => SynchronizationContext.SetSynchronizationContext(_Previous);
}
