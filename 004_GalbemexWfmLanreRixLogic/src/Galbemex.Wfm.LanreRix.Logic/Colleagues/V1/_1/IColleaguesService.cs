/*
 * An empty interface that tags the V1._1 variant of the shared colleagues contract.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Colleagues.V1._1
{
    public interface IColleaguesService : Colleagues.IColleaguesService
    {
    }
}
