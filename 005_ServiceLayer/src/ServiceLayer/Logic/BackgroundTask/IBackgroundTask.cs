/*
 * An action with its interval, optional lifetime, and foreground and background execution flags.
 */
using System;

namespace Galbemex.Wfm.LanreRix.ServiceLayer.Logic.BackgroundTask;
public interface IBackgroundTask
{
    TimeSpan Interval { get; }
    Action BackgroundTask { get; }

    TimeSpan? Lifetime { get; }
    bool ExecuteInForeground { get; }
    bool ExecuteInBackground { get; }
}
