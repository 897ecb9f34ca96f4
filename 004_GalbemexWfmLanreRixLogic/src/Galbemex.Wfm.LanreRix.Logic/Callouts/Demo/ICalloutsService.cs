/*
 * An empty interface that tags the Demo variant of the shared callouts service contract.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Callouts.Demo
{
    public interface ICalloutsService : Callouts.ICalloutsService
    {
    }
}
