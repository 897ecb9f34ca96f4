/*
 * Available-shifts contract in the Demo namespace; it adds no members.
 */
namespace Galbemex.Wfm.LanreRix.Logic.AvailableShifts.Demo;

public interface IAvailableShiftsService : AvailableShifts.IAvailableShiftsService
{
}
