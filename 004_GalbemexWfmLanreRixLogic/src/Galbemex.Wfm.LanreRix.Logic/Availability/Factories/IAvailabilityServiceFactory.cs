/*
 * Creates the availability service asynchronously, taking a cancellation token.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Availability.Factories;

public interface IAvailabilityServiceFactory
{
    Task<IAvailabilityService> Create(CancellationToken cancellationToken);
}
