/*
 * An empty interface that tags the V1._1 variant of the shared hour list contract.
 */
namespace Galbemex.Wfm.LanreRix.Logic.HourList.V1._1;

public interface IHourListService : HourList.IHourListService
{
}
