/*
 * An empty interface that names the REST-facing callouts service and adds no members.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Callouts;

public interface IRestCalloutsService : ICalloutsService
{
}
