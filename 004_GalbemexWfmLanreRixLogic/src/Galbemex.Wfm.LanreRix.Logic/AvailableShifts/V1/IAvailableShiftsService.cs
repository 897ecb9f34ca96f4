/*
 * Available-shifts contract in the V1 namespace; it adds no members.
 */
namespace Galbemex.Wfm.LanreRix.Logic.AvailableShifts.V1;

public interface IAvailableShiftsService : AvailableShifts.IAvailableShiftsService
{
}
