/*
 * Availability service contract in the Demo namespace; it adds no members.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Availability.Demo;

public interface IAvailabilityService : Availability.IAvailabilityService
{
}
