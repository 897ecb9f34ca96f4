/*
 * An empty interface that tags the V2._1 variant of the shared callouts contract.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Callouts.V2._1
{
    public interface ICalloutsService : Callouts.ICalloutsService
    {
    }
}
