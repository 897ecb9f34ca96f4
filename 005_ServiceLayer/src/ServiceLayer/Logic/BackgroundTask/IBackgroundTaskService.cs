/*
 * Registers task instances, and unregisters or checks for them by type, not instance.
 */
namespace Galbemex.Wfm.LanreRix.ServiceLayer.Logic.BackgroundTask;

public interface IBackgroundTaskService
{
    void RegisterTask(IBackgroundTask backgroundTask);
    void UnregisterTask<T>() where T : IBackgroundTask;
    bool HasExistingTask<T>() where T : IBackgroundTask;
}
