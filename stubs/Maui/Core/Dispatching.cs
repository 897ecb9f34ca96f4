// Stands in for MAUI's dispatcher (Microsoft.Maui.Core is not served here): the app only starts timers on it, which
// tick on the starting thread's synchronization context where there is one, else on the thread pool.
namespace Microsoft.Maui.Dispatching;

public interface IDispatcher
{
}

sealed class InlineDispatcher : IDispatcher
{
    public static readonly InlineDispatcher Instance = new();
}

public static class DispatcherExtensions
{
    // Calls the callback every interval until it returns false; on the starting thread's synchronization context (the
    // UI thread's loop) where there is one, as MAUI's timers tick on the UI thread; a tick posted there carries its timer.
    public static void StartTimer(this IDispatcher dispatcher, TimeSpan interval, Func<bool> callback)
    {
        ArgumentNullException.ThrowIfNull(callback);
        var context = SynchronizationContext.Current;
        Timer? timer = null;
        void Tick()
        {
            if (!callback())
            {
                timer!.Dispose();
            }
        }

        timer = new Timer(_ =>
        {
            if (context != null)
            {
                context.Post(_ => Tick(), timer);
            }
            else
            {
                Tick();
            }
        }, null, interval, interval);
    }
}
