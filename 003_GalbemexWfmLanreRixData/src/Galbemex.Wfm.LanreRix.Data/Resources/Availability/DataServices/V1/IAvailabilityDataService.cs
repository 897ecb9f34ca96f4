/*
 * Reads availability entries for a date range and registers availability requests. Registration
 * returns a plain Task, so it gives no Result to inspect and cannot be cancelled.
 */
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Resources.Availability.Entities.V1;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Availability.DataServices.V1;

public interface IAvailabilityDataService
{
    Task<Result<IEnumerable<AvailabilityEntity>?>> GetAvailabilities(DateTime fromDate, DateTime toDate,
        CancellationToken cancellationToken);

    Task RegisterAvailabilityAsync(
        IEnumerable<AvailabilityRequestEntity> availabilityRegistrations);
}
