/*
 * An empty interface that tags the Demo variant of the shared requests contract.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Requests.Demo;

public interface IRequestsService : Requests.IRequestsService
{
}
