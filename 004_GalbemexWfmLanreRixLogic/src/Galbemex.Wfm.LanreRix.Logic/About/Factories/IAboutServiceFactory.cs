/*
 * Creates the about service asynchronously, taking a cancellation token.
 */
namespace Galbemex.Wfm.LanreRix.Logic.About.Factories;

public interface IAboutServiceFactory
{
    Task<IAboutService> Create(CancellationToken cancellationToken);
}
