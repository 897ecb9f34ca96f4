/*
 * Contract for picking a callouts service; Create may return null when no service applies.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Callouts.Factories
{
    public interface ICalloutsServiceFactory
    {
        Task<ICalloutsService?> Create(CancellationToken cancellationToken);
    }
}
