/*
 * Reads availabilities between two dates, registers a set of availability entries and reports
 * whether availability is offered. The registration call takes no cancellation token.
 */
using Galbemex.Wfm.LanreRix.Logic.Availability.Models;

namespace Galbemex.Wfm.LanreRix.Logic.Availability;

public interface IAvailabilityService
{
    Task<IEnumerable<AvailabilityModel>> GetAvailabilitiesAsync(DateTime fromDate, DateTime toDate, CancellationToken cancellationToken);

    Task RegisterAvailabilityAsync(IEnumerable<AvailabilityRegistrationModel> availabilityRegistrations);

    Task<bool> IsAvailabilityAvailableAsync(CancellationToken cancellationToken);
}
