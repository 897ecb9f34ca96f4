/*
 * Creates a config service asynchronously, with cancellation, through one Create method.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Config.Factories
{
    public interface IConfigServiceFactory
    {
        Task<IConfigService> Create(CancellationToken cancellationToken);
    }
}
