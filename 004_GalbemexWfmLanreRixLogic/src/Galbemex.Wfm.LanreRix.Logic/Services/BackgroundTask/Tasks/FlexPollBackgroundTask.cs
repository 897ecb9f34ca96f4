/*
 * Describes a task that runs its action every five seconds in both foreground and background, and
 * that the scheduler drops two minutes after registration; a null action is rejected.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.BackgroundTask.Tasks
{
    using System;
    using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.BackgroundTask;

    public sealed class FlexPollBackgroundTask : IBackgroundTask
    {
        public FlexPollBackgroundTask(System.Action backgroundTask)
        {
            BackgroundTask = backgroundTask ?? throw new ArgumentNullException(nameof(backgroundTask));
        }

        public TimeSpan Interval => TimeSpan.FromSeconds(5);

        public System.Action BackgroundTask { get; }

        public TimeSpan? Lifetime => TimeSpan.FromMinutes(2);

        public bool ExecuteInForeground => true;

        public bool ExecuteInBackground => true;
    }
}
