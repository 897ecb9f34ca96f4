/*
 * An empty interface that tags the Demo variant of the shared ping service contract.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.Ping.Demo
{
    public interface IPingService : Ping.IPingService
    {
    }
}
