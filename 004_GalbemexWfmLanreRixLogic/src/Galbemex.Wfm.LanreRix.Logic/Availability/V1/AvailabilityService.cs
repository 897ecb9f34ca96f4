/*
 * V1 availability service that forwards fetch and register calls unchanged to the V1 data service,
 * with AvailabilityServiceBase doing model conversion and status mapping.
 */
using Galbemex.Wfm.LanreRix.Data.Resources.Availability.DataServices.V1;
using Galbemex.Wfm.LanreRix.Logic.Availability;
using Galbemex.Wfm.LanreRix.Data.Resources.Availability.Entities.V1;
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Logic.Availability.Models;

namespace Galbemex.Wfm.LanreRix.Logic.Availability.V1;

public sealed class AvailabilityService : AvailabilityServiceBase, IAvailabilityService
{
    private readonly IAvailabilityDataService _AvailabilityDataService;

    public AvailabilityService(IAvailabilityDataService availabilityDataService) 
        : base()
    {
        // A null data service is rejected here, so the forwarding methods need no null checks.
        _AvailabilityDataService = availabilityDataService ?? throw new ArgumentNullException(nameof(availabilityDataService));
    }

    protected override Task<Result<IEnumerable<AvailabilityEntity>>> InternalGetAvailabilities(DateTime fromDate, DateTime toDate, CancellationToken cancellationToken)
    {
        // The data service's Result is returned without inspection; success and failure are
        // handled by GetAvailabilitiesAsync in the base class.
        return _AvailabilityDataService.GetAvailabilities(fromDate, toDate, cancellationToken);
    }

    protected override Task InternalRegisterAvailabilityAsync(
        IEnumerable<AvailabilityRequestEntity> availabilityRegistrations)
    {
        return _AvailabilityDataService.RegisterAvailabilityAsync(availabilityRegistrations);
    }
}
