using System.Collections.Concurrent;

namespace LanreRix.Host;

// The phone's main thread: runs one step of the user and what it set going, until the app is idle again.
sealed class MainLoop : SynchronizationContext
{
    static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(150);
    static readonly TimeSpan Limit = TimeSpan.FromSeconds(60);

    readonly BlockingCollection<(SendOrPostCallback Callback, object? State)> _Queue = new();
    int _Operations;

    public override void Post(SendOrPostCallback d, object? state) => _Queue.Add((d, state));

    public override void Send(SendOrPostCallback d, object? state) => d(state);

    public override void OperationStarted() => Interlocked.Increment(ref _Operations);

    public override void OperationCompleted() => Interlocked.Decrement(ref _Operations);

    public void Run(Func<Task> step)
    {
        var previous = Current;
        SetSynchronizationContext(this);
        try
        {
            var baseline = Volatile.Read(ref _Operations);
            var task = Invoke(step);
            var reported = false;
            var started = DateTime.UtcNow;
            while (DateTime.UtcNow - started < Limit)
            {
                if (_Queue.TryTake(out var work, Quiet))
                {
                    Invoke(() =>
                    {
                        work.Callback(work.State);
                        return Task.CompletedTask;
                    });
                    continue;
                }

                if (task.IsFaulted && !reported)
                {
                    reported = true;
                    Console.WriteLine($"error: {task.Exception!.GetBaseException().Message}");
                }

                if (task.IsCompleted && Volatile.Read(ref _Operations) <= baseline)
                {
                    break;
                }
            }
        }
        finally
        {
            SetSynchronizationContext(previous);
        }
    }

    static Task Invoke(Func<Task> step)
    {
        try
        {
            return step();
        }
        catch (Exception exception)
        {
            Console.WriteLine($"error: {exception.GetBaseException().Message}");
            return Task.CompletedTask;
        }
    }
}
