/*
 * Available-shifts contract in the V2 namespace; it adds no members.
 */
namespace Galbemex.Wfm.LanreRix.Logic.AvailableShifts.V2;

public interface IAvailableShiftsService : AvailableShifts.IAvailableShiftsService
{
}
