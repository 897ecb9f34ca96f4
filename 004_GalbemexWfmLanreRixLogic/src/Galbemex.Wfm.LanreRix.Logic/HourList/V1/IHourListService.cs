/*
 * An empty interface that tags the V1 variant of the shared hour list contract.
 */
namespace Galbemex.Wfm.LanreRix.Logic.HourList.V1
{
    public interface IHourListService : HourList.IHourListService
    {
    }
}
