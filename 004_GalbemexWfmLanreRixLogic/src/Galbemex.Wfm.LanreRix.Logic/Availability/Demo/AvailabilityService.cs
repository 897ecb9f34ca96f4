/*
 * Demo-mode availability service that forwards fetch and register calls unchanged to the demo data
 * service, leaving model conversion, status mapping and the always-true availability check to
 * AvailabilityServiceBase.
 */
using LanguageExt.Common;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Data.Resources.Availability.DataServices.Demo;
using Galbemex.Wfm.LanreRix.Data.Resources.Availability.Entities.V1;
using Galbemex.Wfm.LanreRix.Logic.Availability.Demo;

namespace Galbemex.Wfm.LanreRix.Logic.Availability.Demo;

public sealed class AvailabilityService : AvailabilityServiceBase, IAvailabilityService
{
    private readonly IAvailabilityDataService _DataService;

    public AvailabilityService(IAvailabilityDataService availabilityDataService)
    {
        // A null data service is rejected here, so the two forwarding methods need no null checks.
        _DataService = availabilityDataService ?? throw new ArgumentNullException(nameof(availabilityDataService));
    }

    protected override Task<Result<IEnumerable<AvailabilityEntity>>> InternalGetAvailabilities(DateTime fromDate, DateTime toDate, CancellationToken cancellationToken)
    {
        return _DataService.GetAvailabilities(fromDate, toDate, cancellationToken);
    }

    protected override Task InternalRegisterAvailabilityAsync(
        IEnumerable<AvailabilityRequestEntity> availabilityRegistrations)
    {
        return _DataService.RegisterAvailabilityAsync(availabilityRegistrations);
    }
}
