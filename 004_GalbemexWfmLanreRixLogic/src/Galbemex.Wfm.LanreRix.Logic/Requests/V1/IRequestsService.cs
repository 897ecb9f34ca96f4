/*
 * An empty interface that tags the V1 variant of the shared requests contract.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Requests.V1;

public interface IRequestsService : Requests.IRequestsService
{
}
