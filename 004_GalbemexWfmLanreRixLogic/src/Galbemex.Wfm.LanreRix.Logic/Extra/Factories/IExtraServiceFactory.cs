/*
 * Creates an extra service asynchronously; the result may be null.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Extra.Factories;

public interface IExtraServiceFactory
{
    Task<IExtraService?> Create(CancellationToken cancellationToken);
}
