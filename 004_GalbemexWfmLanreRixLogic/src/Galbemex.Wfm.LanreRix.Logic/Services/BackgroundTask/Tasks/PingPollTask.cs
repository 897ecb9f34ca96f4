/*
 * Describes a foreground-only retry task whose interval grows with the number of completed runs,
 * counted by wrapping the supplied action.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.BackgroundTask.Tasks
{
    using System;
    using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.BackgroundTask;

    public sealed class PingPollTask : IBackgroundTask
    {
        public PingPollTask(System.Action backgroundTask)
        {
            BackgroundTask = () =>
            {
                backgroundTask.Invoke();
                // Incremented only after the action returns, so a throwing action does not advance
                // the backoff.
                TryCount++;
            };
        }

        public TimeSpan Interval => TimeSpan.FromSeconds(IncrementalTimeoutSeconds);

        public System.Action BackgroundTask { get; }

        public TimeSpan? Lifetime => null;

        public bool ExecuteInForeground => true;

        public bool ExecuteInBackground => false;

        public int TryCount { get; private set; }

        public double IncrementalTimeoutSeconds
        {
            get
            {
                if (TryCount <= 3)
                {
                    // TryCount 0 gives 0.5 s, 1 gives 1.5, 2 gives 2.64 and 3 gives 3.85; from 4
                    // on the interval is a flat 5 s.
                    return Math.Round(Math.Pow(TryCount, 1.1) + 0.5, 2, MidpointRounding.AwayFromZero);
                }

                return 5;
            }
        }
    }
}
