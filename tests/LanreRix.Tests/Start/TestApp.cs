using System.Reflection;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.Mvvm.Debugging;
using LanreRix.Services.Settings;
using LanreRix.UI.Pages.Activation.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;
using Microsoft.Maui.Storage;

namespace LanreRix.Tests.Start;

/// <summary>
/// The program started as the phone starts it, on a clean phone (or, with <c>cleanPhone: false</c>, on the phone as the
/// last start left its preferences and secure storage): empty preferences and secure storage, and the app's
/// bus (<see cref="Bus.Default"/>, one a process) without the subscribers of earlier tests' apps. The test's thread is
/// the phone's UI thread: the app and its view models live on it, and its queue is pumped while the test waits.
/// In demo mode the app's demo employer is selected before the window starts, as when the phone starts again in demo.
/// </summary>
internal sealed class TestApp : IDisposable
{
    private static readonly MethodInfo _ClearSubscribers = typeof(Bus).GetMethod("ClearSubscribers", BindingFlags.Instance | BindingFlags.NonPublic)!;

    private readonly QueueBasedSynchronizationContext _UiThread = new();
    private readonly SynchronizationContext? _Previous = SynchronizationContext.Current;
    private readonly MauiApp _App;

    public TestApp(bool demo = true, bool cleanPhone = true)
    {
        if (cleanPhone)
        {
            Preferences.Clear();
            SecureStorage.RemoveAll();
        }

        _ClearSubscribers.Invoke(Bus.Default, null);
        SynchronizationContext.SetSynchronizationContext(_UiThread);

        _App = MauiProgram.CreateMauiApp();
        var application = Services.GetRequiredService<IApplication>();
        if (demo)
        {
            Run(() => Services.GetRequiredService<IDemoAccountService>().SelectDemoAccountAsync());
        }

        Window = application.CreateWindow(null);
        Window.Created();
        Shell = Assert.IsAssignableFrom<Shell>(Application.Current!.MainPage);
        // The start's first page is reached before the test goes on.
        _UiThread.Run(100);
    }

    public IServiceProvider Services => _App.Services;

    public Shell Shell { get; }

    public IWindow Window { get; }

    public T Page<T>() where T : class => Assert.IsAssignableFrom<T>(Shell.CurrentPage!.BindingContext);

    public T GoTo<T>(string route) where T : class
    {
        Run(() => Shell.GoToAsync(route));
        return Page<T>();
    }

    /// <summary>Connects the phone to the server on the manual connection page, as the user activates it there.</summary>
    public void Connect(Microsoft.AspNetCore.Builder.WebApplication server)
    {
        var connection = GoTo<ManualConnectionViewModel>("ManualConnectionPage");
        connection.ManualUrl = global::Backend.BackendServer.BaseAddress(server);
        Until(() => connection.ConnectCommand.CanExecute);
        connection.ConnectCommand.Execute();
        Until(() => Shell.CurrentPage!.BindingContext is not ManualConnectionViewModel);
    }

    /// <summary>The stub server started on its seed with one setting of it replaced.</summary>
    public static Microsoft.AspNetCore.Builder.WebApplication StartServer(string setting, string replacement)
    {
        var seed = Path.Combine(Path.GetTempPath(), $"seed-{Guid.NewGuid():N}.json");
        File.WriteAllText(seed, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")).Replace(setting, replacement));
        try
        {
            return global::Backend.BackendServer.Start(seed);
        }
        finally
        {
            File.Delete(seed);
        }
    }

    /// <summary>The phone starts the app again (its OnStart) with what it has stored.</summary>
    public void Restart() => typeof(Application).GetMethod("OnStart", BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(Services.GetRequiredService<IApplication>(), null);

    /// <summary>Runs the action on the UI thread, pumped until it ends.</summary>
    public void Run(Func<Task> action)
    {
        var task = action();
        while (!task.IsCompleted)
        {
            _UiThread.Run(20);
        }

        task.GetAwaiter().GetResult();
    }

    /// <summary>Pumps the UI thread until the app shows what the user waits for.</summary>
    public void Until(Func<bool> condition)
    {
        var deadline = DateTime.UtcNow.AddSeconds(20);
        while (!condition())
        {
            Assert.True(DateTime.UtcNow < deadline, "the app did not show it in time");
            _UiThread.Run(20);
        }
    }

    // The app's services stay: like the phone's, they hold Bus.Default, which the next app start clears.
    public void Dispose() => SynchronizationContext.SetSynchronizationContext(_Previous);
}
