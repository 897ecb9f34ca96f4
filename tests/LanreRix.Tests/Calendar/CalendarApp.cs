using Galbemex.Wfm.Mvvm.Debugging;
using LanreRix.Services.Settings;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace LanreRix.Tests.Calendar;

/// <summary>The app started in demo mode, with its view models' work pumped on a UI thread as the phone does.</summary>
internal sealed class CalendarApp : IDisposable
{
    private readonly QueueBasedSynchronizationContext _UiThread = new();
    private readonly SynchronizationContext? _Previous = SynchronizationContext.Current;

    public CalendarApp()
    {
        SynchronizationContext.SetSynchronizationContext(_UiThread);
        var app = MauiProgram.CreateMauiApp();
        Services = app.Services;
        app.Services.GetRequiredService<IApplication>().CreateWindow(null).Created();
        Shell = Assert.IsAssignableFrom<Shell>(Application.Current!.MainPage);
        Run(() => Services.GetRequiredService<IDemoAccountService>().SelectDemoAccountAsync());
    }

    public IServiceProvider Services { get; }

    public Shell Shell { get; }

    public T Page<T>() where T : class => Assert.IsAssignableFrom<T>(Shell.CurrentPage!.BindingContext);

    public T GoTo<T>(string route) where T : class
    {
        Run(() => Shell.GoToAsync(route));
        return Page<T>();
    }

    public void Run(Func<Task> action)
    {
        var task = action();
        while (!task.IsCompleted)
        {
            _UiThread.Run(20);
        }

        task.GetAwaiter().GetResult();
    }

    /// <summary>Pumps the UI thread until the view model shows what the user waits for.</summary>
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
