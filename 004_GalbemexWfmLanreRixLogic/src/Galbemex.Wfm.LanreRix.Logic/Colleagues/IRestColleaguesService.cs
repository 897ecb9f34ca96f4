/*
 * An empty interface that names the REST-facing colleagues service and adds no members.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Colleagues
{
    public interface IRestColleaguesService : IColleaguesService
    {
    }
}
