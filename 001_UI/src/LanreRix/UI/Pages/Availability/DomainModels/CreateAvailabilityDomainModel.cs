/*
 * Holds the date being registered and sends one availability registration for it, with the given
 * day type, status and comment, through the availability service.
 */
using Galbemex.Wfm.LanreRix.Logic.Availability;
using Galbemex.Wfm.LanreRix.Logic.Availability.Enums;
using Galbemex.Wfm.LanreRix.Logic.Availability.Models;

namespace LanreRix.UI.Pages.Availability.DomainModels;

/// <summary>
///     Registers the user's availability on a date.
/// </summary>
public sealed class CreateAvailabilityDomainModel
{
    private readonly IAvailabilityService _AvailabilityService;

    public CreateAvailabilityDomainModel(IAvailabilityService availabilityService)
    {
        _AvailabilityService = availabilityService ?? throw new ArgumentNullException(nameof(availabilityService));
    }

    /// <summary>
    /// Starts as today's date at construction; set it before registering.
    /// </summary>
    public DateTime Date { get; set; } = DateTime.Today;

    /// <summary>
    /// The single registration goes in a collection expression because the service takes a
    /// collection.
    /// </summary>
    public Task RegisterAvailabilityAsync(AvailabilityDayType dayType, AvailabilityStatus status, string comment)
        => _AvailabilityService.RegisterAvailabilityAsync([new AvailabilityRegistrationModel(Date, dayType, status, comment)]);
}
