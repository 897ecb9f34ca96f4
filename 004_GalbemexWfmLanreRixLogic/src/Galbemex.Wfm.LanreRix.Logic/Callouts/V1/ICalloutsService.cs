/*
 * An empty interface that tags the V1 variant of the shared callouts contract.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Callouts.V1
{
    public interface ICalloutsService : Callouts.ICalloutsService
    {
    }
}
