using System.Collections.Concurrent;
using System.Diagnostics.Tracing;

namespace LanreRix.Host;

// The phone's main thread: runs one step of the user and what it set going, until the app is idle again: nothing
// queued or running (a repeating timer's ticks aside), no request to the server in flight and no delay the app set still
// pending. A command that waits for the user's answer (a page the user completes) is then left waiting; its rest runs in
// the step that answers it.
sealed class MainLoop : SynchronizationContext
{
    // Longer than the app's own short timers (its view models' deferred updates, up to 250 ms), which no event reports.
    static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(300);
    static readonly TimeSpan Limit = TimeSpan.FromSeconds(60);
    // Delays hold a step only in its first seconds: a poll that the app keeps going (the ping poll while the server can't
    // be reached) re-arms its delay for as long as it runs, and the user goes on meanwhile.
    static readonly TimeSpan DelaysHold = TimeSpan.FromSeconds(5);

    readonly BlockingCollection<(SendOrPostCallback Callback, object? State)> _Queue = new();
    readonly PendingWork _Pending = new();

    public override void Post(SendOrPostCallback d, object? state) => _Queue.Add((d, state));

    public override void Send(SendOrPostCallback d, object? state) => d(state);

    public void Run(Func<Task> step)
    {
        var previous = Current;
        SetSynchronizationContext(this);
        try
        {
            var task = Invoke(step);
            var reported = false;
            var started = DateTime.UtcNow;
            while (DateTime.UtcNow - started < Limit)
            {
                if (_Queue.TryTake(out var work, Quiet))
                {
                    RunQueued(work);
                    // A tick of a repeating timer of the app (it carries its timer) does not hold the step; the next ticks
                    // run between steps.
                    if (work.State is not Timer)
                    {
                        continue;
                    }
                }

                if (task.IsFaulted && !reported)
                {
                    reported = true;
                    Console.WriteLine($"error: {task.Exception!.GetBaseException().Message}");
                }

                if (!_Pending.Any(DateTime.UtcNow - started < DelaysHold))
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

    // Between steps, while the user reads or types, the main thread goes on with what the app queues (a poll it keeps
    // going), as a phone's does.
    public string? Idle(Task<string?> input)
    {
        var previous = Current;
        SetSynchronizationContext(this);
        try
        {
            while (!input.IsCompleted)
            {
                if (_Queue.TryTake(out var work, 50))
                {
                    RunQueued(work);
                }
            }
        }
        finally
        {
            SetSynchronizationContext(previous);
        }

        return input.Result;
    }

    static void RunQueued((SendOrPostCallback Callback, object? State) work) => Invoke(() =>
    {
        work.Callback(work.State);
        return Task.CompletedTask;
    });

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

    // The app's work that goes on outside the queue: requests over HTTP from their start to their stop and delays
    // (Task.Delay) from their start to their end, as the runtime's events report them, and work on the thread pool.
    sealed class PendingWork : EventListener
    {
        const EventKeywords AsyncCausalityOperation = (EventKeywords)8;

        readonly ConcurrentDictionary<int, bool> _Delays = new();
        int _Requests;

        public bool Any(bool delays) => Volatile.Read(ref _Requests) > 0 || (delays && !_Delays.IsEmpty) || ThreadPool.PendingWorkItemCount > 0 || BusyThreads > 0;

        static int BusyThreads
        {
            get
            {
                ThreadPool.GetMaxThreads(out var threads, out _);
                ThreadPool.GetAvailableThreads(out var available, out _);
                return threads - available;
            }
        }

        protected override void OnEventSourceCreated(EventSource source)
        {
            if (source.Name == "System.Net.Http")
            {
                EnableEvents(source, EventLevel.Informational);
            }
            else if (source.Name == "System.Threading.Tasks.TplEventSource")
            {
                EnableEvents(source, EventLevel.Informational, AsyncCausalityOperation);
            }
        }

        protected override void OnEventWritten(EventWrittenEventArgs e)
        {
            switch (e.EventName)
            {
                case "RequestStart":
                    Interlocked.Increment(ref _Requests);
                    break;
                case "RequestStop":
                    Interlocked.Decrement(ref _Requests);
                    break;
                case "TraceOperationBegin" when e.Payload![1] is "Task.Delay":
                    _Delays[(int)e.Payload[0]!] = true;
                    break;
                case "TraceOperationEnd":
                    _Delays.TryRemove((int)e.Payload![0]!, out _);
                    break;
            }
        }
    }
}
