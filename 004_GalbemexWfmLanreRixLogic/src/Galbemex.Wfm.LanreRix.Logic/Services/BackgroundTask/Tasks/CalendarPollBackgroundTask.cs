/*
 * Describes a task that runs its action once a year after registration, only while the app is in
 * the foreground, and has no lifetime limit beyond the scheduler's default.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.BackgroundTask.Tasks
{
    using System;
    using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.BackgroundTask;

    public sealed class CalendarPollBackgroundTask : IBackgroundTask
    {
        public CalendarPollBackgroundTask(System.Action backgroundTask)
        {
            BackgroundTask = backgroundTask;
        }

        public TimeSpan Interval => TimeSpan.FromDays(365);

        public System.Action BackgroundTask { get; }

        public TimeSpan? Lifetime => null;

        public bool ExecuteInForeground => true;

        public bool ExecuteInBackground => false;

        public bool RunOnMainThread => true;
    }
}
