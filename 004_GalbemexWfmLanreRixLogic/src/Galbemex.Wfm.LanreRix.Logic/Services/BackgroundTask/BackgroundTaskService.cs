/*
 * Runs registered periodic tasks from one polling loop that wakes about once a second.
 * RegisterTask wraps each task in a BackgroundWork keyed by its class name, then starts the loop
 * if it is idle. The loop exits once the registry empties. On each pass every BackgroundWork
 * decides from its next-run time and the app's execution state whether to invoke its task. The
 * service removes tasks that have expired or thrown.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.BackgroundTask
{
    using System;
    using System.Collections.Concurrent;
    using System.Linq;
    using System.Threading.Tasks;
    using Galbemex.Wfm.LanreRix.ServiceLayer;
    using Galbemex.Wfm.LanreRix.ServiceLayer.Enums;
    using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.BackgroundTask;

    internal sealed class BackgroundTaskService : IBackgroundTaskService
    {
        /// <summary>
        /// One entry per task class name, so two instances of the same class can't be registered
        /// together.
        /// </summary>
        private readonly ConcurrentDictionary<string, BackgroundWork> _BackgroundTasks = new ConcurrentDictionary<string, BackgroundWork>();
        private bool _IsRunning;

        private readonly IAppStates _AppStates;

        public BackgroundTaskService(IAppStates appStates)
        {
            _AppStates = appStates ?? throw new ArgumentNullException(nameof(appStates));
        }

        public async void StartTaskWorkerAsync()
        {
            if (_IsRunning)
            {
                return;
            }

            _IsRunning = true;
            // Once all tasks are removed the loop ends and clears the flag, and the next
            // RegisterTask starts it again.
            while (_BackgroundTasks.Any())
            {
                foreach (var task in _BackgroundTasks)
                {
                    ExecuteTask(task);
                }

                await Task.Delay(1000);
            }

            _IsRunning = false;
        }

        private void ExecuteTask(System.Collections.Generic.KeyValuePair<string, BackgroundWork> task)
        {
            try
            {
                var now = DateTime.Now;
                // A task past MaxDateTime is removed instead of run; a two-minute Lifetime counts
                // from when its BackgroundWork was created.
                if (task.Value.MaxDateTime >= now)
                {
                    task.Value.Execute();
                }
                else
                {
                    UnregisterTask(task.Key);
                }
            }
            catch (Exception)
            {
                // A task whose run throws is dropped and not retried.
                _BackgroundTasks.TryRemove(task.Key, out _);
            }
        }

        public void RegisterTask(IBackgroundTask backgroundTask)
        {
            if (backgroundTask == null)
            {
                throw new ArgumentNullException(nameof(backgroundTask));
            }

            var work = new BackgroundWork(backgroundTask, _AppStates);
            var typeName = backgroundTask.GetType().Name;
            // On a duplicate key TryAdd keeps the existing work and its schedule.
            _BackgroundTasks.TryAdd(typeName, work);
            StartTaskWorkerAsync();
        }

        public void UnregisterTask<T>()
            where T : IBackgroundTask
        {
            var key = typeof(T).Name;
            UnregisterTask(key);
        }

        public bool HasExistingTask<T>() where T : IBackgroundTask
        {
            var key = typeof(T).Name;
            return _BackgroundTasks.TryGetValue(key, out _);
        }

        private void UnregisterTask(string typeName)
        {
            _BackgroundTasks.TryRemove(typeName, out _);
        }
    }

    public sealed class BackgroundWork
    {
        private bool _IsRunning;

        private readonly IBackgroundTask _BackgroundTask;
        private readonly IAppStates _AppStates;

        public BackgroundWork(IBackgroundTask backgroundTask, IAppStates appStates)
        {
            Created = DateTime.Now;
            _BackgroundTask = backgroundTask ?? throw new ArgumentNullException(nameof(backgroundTask));
            _AppStates = appStates ?? throw new ArgumentNullException(nameof(appStates));
            // The first run is due one interval after construction, not immediately.
            UpdateNextExecution();
            MaxDateTime = DateTime.Now.Add(backgroundTask.Lifetime ?? TimeSpan.FromDays(10 * 365));
        }

        public DateTime Created { get; }

        public DateTime MaxDateTime { get; }

        public DateTime NextExecution { get; private set; }

        public void Execute()
        {
            // Skips while a run is in progress, before the interval has elapsed, or when the
            // execution state is not allowed for this task.
            if (_IsRunning ||
                NextExecution > DateTime.Now ||
                !HasValidExecutionState())
            {
                return;
            }

            _IsRunning = true;
            _BackgroundTask.BackgroundTask.Invoke();
            // Rescheduling after the task returns makes the interval count from the end of one run
            // to the start of the next.
            UpdateNextExecution();
            _IsRunning = false;
        }

        private void UpdateNextExecution()
        {
            var now = DateTime.Now;
            NextExecution = now.AddMilliseconds(_BackgroundTask.Interval.TotalMilliseconds);
        }

        /// <summary>
        /// Background needs ExecuteInBackground, Foreground needs ExecuteInForeground, and any
        /// other state returns false.
        /// </summary>
        private bool HasValidExecutionState()
        {
            var backgroundDenied = !_BackgroundTask.ExecuteInBackground &&
                                   _AppStates.ExecutionState == AppExecutionStates.Background;

            if (backgroundDenied)
            {
                return false;
            }

            return _AppStates.ExecutionState == AppExecutionStates.Background ||
                   (_BackgroundTask.ExecuteInForeground &&
                    _AppStates.ExecutionState == AppExecutionStates.Foreground);
        }
    }
}
