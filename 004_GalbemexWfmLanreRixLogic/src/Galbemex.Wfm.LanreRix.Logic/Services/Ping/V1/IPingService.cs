/*
 * An empty interface that tags the V1 variant of the shared ping service contract.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.Ping.V1
{
    public interface IPingService : Ping.IPingService
    {
    }
}
