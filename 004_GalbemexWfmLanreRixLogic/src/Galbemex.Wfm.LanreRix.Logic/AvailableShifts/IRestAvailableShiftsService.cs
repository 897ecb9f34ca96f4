/*
 * Separate type for the available-shifts contract; it adds no members.
 */
namespace Galbemex.Wfm.LanreRix.Logic.AvailableShifts;

public interface IRestAvailableShiftsService : IAvailableShiftsService
{
}
