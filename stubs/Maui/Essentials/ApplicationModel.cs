// Stands in for MAUI Essentials' application model (the served Microsoft.Maui.Essentials only throws on plain .NET):
// the main thread is the one the app was created on (work from other threads is posted to its context, where it has
// one, else runs on the caller's), and what the app opens goes to the stand-in phone, which records it.
using System.Reflection;
using Microsoft.Maui.StandIn;

namespace Microsoft.Maui.ApplicationModel;

public static class MainThread
{
    // The context of the thread the app was created on (the phone's main loop), when it has one.
    internal static SynchronizationContext? Context;

    public static bool IsMainThread => Context is null || SynchronizationContext.Current == Context;

    public static void BeginInvokeOnMainThread(Action action)
    {
        if (IsMainThread)
        {
            action();
        }
        else
        {
            Context!.Post(_ => action(), null);
        }
    }

    public static Task InvokeOnMainThreadAsync(Action action) => InvokeOnMainThreadAsync(() =>
    {
        action();
        return Task.FromResult(true);
    });

    public static Task<T> InvokeOnMainThreadAsync<T>(Func<T> func) => InvokeOnMainThreadAsync(() => Task.FromResult(func()));

    public static Task InvokeOnMainThreadAsync(Func<Task> funcTask) => InvokeOnMainThreadAsync(async () =>
    {
        await funcTask();
        return true;
    });

    // Runs inline on a thread with a synchronization context (the main thread's loop, or a test's); from the thread
    // pool, posted to the main thread's context and awaited there.
    public static Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> funcTask)
    {
        if (IsMainThread || SynchronizationContext.Current is not null)
        {
            return funcTask();
        }

        var completion = new TaskCompletionSource<T>();
        Context!.Post(async _ =>
        {
            try
            {
                completion.SetResult(await funcTask());
            }
            catch (Exception exception)
            {
                completion.SetException(exception);
            }
        }, null);
        return completion.Task;
    }
}

public static class Launcher
{
    public static Task<bool> OpenAsync(Uri uri) => Phone.Open(uri);

    public static Task<bool> OpenAsync(string uri) => Phone.Open(new Uri(uri));
}

public interface IBrowser
{
    Task<bool> OpenAsync(Uri uri);
}

public static class Browser
{
    public static IBrowser Default { get; } = new PhoneBrowser();

    public static Task<bool> OpenAsync(Uri uri) => Default.OpenAsync(uri);

    sealed class PhoneBrowser : IBrowser
    {
        public Task<bool> OpenAsync(Uri uri) => Phone.Open(uri);
    }
}

public static class AppInfo
{
    static Assembly App => Controls.Application.Current?.GetType().Assembly ?? Assembly.GetEntryAssembly() ?? typeof(AppInfo).Assembly;

    public static string Name => App.GetName().Name ?? string.Empty;

    public static string PackageName => Name;

    public static string VersionString => App.GetName().Version?.ToString(3) ?? "1.0.0";
}
