using System.Reflection;
using Backend;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.Mvvm.Debugging;
using LanreRix.Services.Settings;
using LanreRix.UI.Pages.Activation.ViewModels;
using LanreRix.UI.Pages.PinCode.ViewModels;
using Microsoft.AspNetCore.Builder;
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
    /// <summary>
    /// ClearSubscribers is non-public, so it is reached by reflection to empty Bus.Default between
    /// app starts.
    /// </summary>
    private static readonly MethodInfo _ClearSubscribers = typeof(Bus).GetMethod("ClearSubscribers", BindingFlags.Instance | BindingFlags.NonPublic)!;

    private readonly QueueBasedSynchronizationContext _UiThread = new();
    /// <summary>
    /// The test thread's own context, restored in Dispose.
    /// </summary>
    private readonly SynchronizationContext? _Previous = SynchronizationContext.Current;
    private readonly MauiApp _App;

    public TestApp(bool demo = true, bool cleanPhone = true)
    {
        if (cleanPhone)
        {
            // Cleared before the program is created, so it starts as on a new phone.
            Preferences.Clear();
            SecureStorage.RemoveAll();
        }

        // Cleared before the new app subscribes, so only the new app's subscriptions remain.
        _ClearSubscribers.Invoke(Bus.Default, null);
        // Set before the program is created, so its awaits continue on this queue, which the test
        // pumps.
        SynchronizationContext.SetSynchronizationContext(_UiThread);

        _App = MauiProgram.CreateMauiApp();
        var application = Services.GetRequiredService<IApplication>();
        if (demo)
        {
            // The demo is selected before the window is created, so the start already runs in demo
            // mode.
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

    /// <summary>Connects the phone to the server on the manual connection page, as the user activates it there from the activation methods.</summary>
    public void Connect(WebApplication server)
    {
        GoTo<DeviceRegistrationViewModel>("DeviceRegistrationPage").GoToConnectManuallyCommand.Execute();
        Until(() => Shell.CurrentPage!.BindingContext is ManualConnectionViewModel);
        var connection = Page<ManualConnectionViewModel>();
        connection.ManualUrl = server.BaseAddress();
        // Connect is enabled only once the address is accepted.
        Until(() => connection.ConnectCommand.CanExecute);
        connection.ConnectCommand.Execute();
        Until(() => Shell.CurrentPage!.BindingContext is not ManualConnectionViewModel);
    }

    /// <summary>The stub server started on its seed (with one setting of it replaced, where one is given) at the address given, else on a free port.</summary>
    public static WebApplication StartServer(string? setting = null, string replacement = "", string url = "http://127.0.0.1:0")
    {
        var seed = Path.Combine(AppContext.BaseDirectory, "seed.json");
        if (setting is null)
        {
            return BackendServer.Start(seed, url);
        }

        // The changed seed goes to a unique temp file. Replace changes every occurrence, and an
        // absent setting leaves the seed unchanged, e.g. "\"banks\": true" becomes "\"banks\":
        // false".
        var changed = Path.Combine(Path.GetTempPath(), $"seed-{Guid.NewGuid():N}.json");
        File.WriteAllText(changed, File.ReadAllText(seed).Replace(setting, replacement));
        try
        {
            return BackendServer.Start(changed, url);
        }
        finally
        {
            // Deleted once Start returns, whether it succeeds or throws.
            File.Delete(changed);
        }
    }

    /// <summary>Types each PIN code on the PIN code page shown, a digit at a time, once the page has taken the code before.</summary>
    public void TypePinCode(params string[] pinCodes)
    {
        foreach (var pinCode in pinCodes)
        {
            // Waits for an empty PIN field. The page clears it after taking a code, and the next
            // code starts only then.
            Until(() => Shell.CurrentPage!.BindingContext is PinCodeBaseViewModel { PinCodeValue: "" });
            var page = Page<PinCodeBaseViewModel>();
            for (var length = 1; length <= pinCode.Length; length++)
            {
                // For "1234" the field gets "1", "12", "123" and "1234", with 150 ms pumped
                // between digits.
                page.PinCodeValue = pinCode[..length];
                Run(() => Task.Delay(150));
            }
        }
    }

    /// <summary>Runs the action on the UI thread, pumped until it ends.</summary>
    public void Run(Func<Task> action)
    {
        var task = action();
        // The task completes only while the queue is pumped, since its continuations are posted to
        // _UiThread.
        while (!task.IsCompleted)
        {
            _UiThread.Run(20);
        }

        // Rethrows the action's own exception rather than an AggregateException.
        task.GetAwaiter().GetResult();
    }

    /// <summary>Pumps the UI thread until the app shows what the user waits for.</summary>
    public void Until(Func<bool> condition)
    {
        // A 20-second limit, with the condition checked between 20 ms pumps.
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
