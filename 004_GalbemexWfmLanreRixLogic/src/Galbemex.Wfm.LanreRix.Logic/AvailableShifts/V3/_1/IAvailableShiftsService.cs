/*
 * Available-shifts contract in the V3._1 namespace; it adds no members.
 */
namespace Galbemex.Wfm.LanreRix.Logic.AvailableShifts.V3._1;

public interface IAvailableShiftsService : AvailableShifts.IAvailableShiftsService
{
}
