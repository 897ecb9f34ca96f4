/*
 * An empty interface that tags the V2 variant of the shared callouts contract.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Callouts.V2
{
    public interface ICalloutsService : Callouts.ICalloutsService
    {
    }
}
