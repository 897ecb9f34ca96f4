/*
 * Gives the demo hour list service its own type, adding no members.
 */
namespace Galbemex.Wfm.LanreRix.Logic.HourList.Demo;

public interface IHourListService : HourList.IHourListService
{
}
