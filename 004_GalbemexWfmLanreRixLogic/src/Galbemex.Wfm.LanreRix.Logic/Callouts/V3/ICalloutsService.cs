/*
 * An empty interface that tags the V3 variant of the shared callouts contract.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Callouts.V3
{
    public interface ICalloutsService : Callouts.ICalloutsService
    {
    }
}
