/*
 * Shared logic for availability services: subclasses supply only the raw fetch and register calls,
 * and this base turns fetched entities into AvailabilityModel objects and registration models into
 * request entities. Fetch results go to the inherited HandleResult together with a projection to
 * models and null as the third argument.
 */
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Resources.Availability.Entities.V1;
using Galbemex.Wfm.LanreRix.Logic.Availability.Models;
using Galbemex.Wfm.LanreRix.Logic.Availability.Enums;
using Galbemex.Wfm.LanreRix.Logic.Common;

namespace Galbemex.Wfm.LanreRix.Logic.Availability;

public abstract class AvailabilityServiceBase : RestServiceBase, IAvailabilityService
{
    public async Task<IEnumerable<AvailabilityModel>> GetAvailabilitiesAsync(DateTime fromDate, DateTime toDate, CancellationToken cancellationToken)
    {
        var result = await InternalGetAvailabilities(fromDate, toDate, cancellationToken);
        // The projection is a deferred Select, so each AvailabilityModel constructor, and any
        // NotImplementedException for an unknown day type, runs only when the sequence is
        // enumerated.
        return HandleResult(result, value => value.Select(entity => new AvailabilityModel(entity)), null);
    }

    public Task RegisterAvailabilityAsync(IEnumerable<AvailabilityRegistrationModel> availabilityRegistrations)
    {
        return InternalRegisterAvailabilityAsync(CreateEntities(availabilityRegistrations));
    }

    public Task<bool> IsAvailabilityAvailableAsync(CancellationToken cancellationToken)
    {
        // No remote check is made; any service built on this base always reports itself usable.
        return Task.FromResult(true);
    }

    private IEnumerable<AvailabilityRequestEntity> CreateEntities(
        IEnumerable<AvailabilityRegistrationModel> availabilityRegistrations)
    {
        // Also deferred: entities are built, and unsupported statuses throw, each time the
        // sequence is enumerated, which may happen inside the data service.
        var entities = availabilityRegistrations.Select(model => new AvailabilityRequestEntity
        {
            Date = model.Date,
            Type = model.DayType.ToString(),
            Status = GetStatusString(model.Status),
            Comment = model.Comment,
        });

        return entities;
    }

    private string GetStatusString(AvailabilityStatus modelStatus)
    {
        return modelStatus switch
        {
            AvailabilityStatus.Undecided => "None",
            AvailabilityStatus.Available => "Available",
            AvailabilityStatus.Unavailable => "Unavailable",
            _ => throw new ArgumentOutOfRangeException(nameof(modelStatus), modelStatus, null)
        };
    }

    protected abstract Task<Result<IEnumerable<AvailabilityEntity>>> InternalGetAvailabilities(DateTime fromDate, DateTime toDate, CancellationToken cancellationToken);
    protected abstract Task InternalRegisterAvailabilityAsync(IEnumerable<AvailabilityRequestEntity> availabilityRegistrations);
}
