/*
 * An empty interface that names the REST-facing requests service and adds no members.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Requests;

public interface IRestRequestsService : IRequestsService
{
}
