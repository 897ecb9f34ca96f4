/*
 * Availability service contract in the V1 namespace; it adds no members.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Availability.V1;

public interface IAvailabilityService : Availability.IAvailabilityService
{
}
