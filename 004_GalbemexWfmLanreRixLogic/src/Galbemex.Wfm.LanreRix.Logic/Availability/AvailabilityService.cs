/*
 * Routes each availability call to whichever implementation the injected factory returns, asking
 * the factory again on every call instead of keeping its choice. When the factory returns null,
 * reads return null instead of a list, registration silently does nothing, and the availability
 * check reports false, so callers must be ready for a null result.
 */
using Galbemex.Wfm.LanreRix.Logic.Availability.Factories;
using Galbemex.Wfm.LanreRix.Logic.Availability.Models;

namespace Galbemex.Wfm.LanreRix.Logic.Availability;

public sealed class AvailabilityService : IAvailabilityService
{
    private readonly IAvailabilityServiceFactory _AvailabilityServiceFactory;

    public AvailabilityService(IAvailabilityServiceFactory availabilityServiceFactory)
    {
        _AvailabilityServiceFactory = availabilityServiceFactory ?? throw new ArgumentNullException(nameof(availabilityServiceFactory));
    }

    public async Task<IEnumerable<AvailabilityModel>> GetAvailabilitiesAsync(DateTime fromDate, DateTime toDate, CancellationToken cancellationToken)
    {
        var service = await _AvailabilityServiceFactory.Create(cancellationToken);
        if (service is null)
        {
            return null;
        }

        return await service.GetAvailabilitiesAsync(fromDate, toDate, cancellationToken);
    }

    public async Task RegisterAvailabilityAsync(IEnumerable<AvailabilityRegistrationModel> availabilityRegistrations)
    {
        // Registration takes no token, so the factory lookup cannot be cancelled here.
        var service = await _AvailabilityServiceFactory.Create(CancellationToken.None);
        if (service is null)
        {
            return;
        }

        await service.RegisterAvailabilityAsync(availabilityRegistrations);
    }

    public async Task<bool> IsAvailabilityAvailableAsync(CancellationToken cancellationToken)
    {
        // The factory is asked with CancellationToken.None, so the caller's token only reaches the
        // inner check and not the factory's resource lookup.
        var service = await _AvailabilityServiceFactory.Create(CancellationToken.None);
        return service is not null && await service.IsAvailabilityAvailableAsync(cancellationToken);
    }
}
