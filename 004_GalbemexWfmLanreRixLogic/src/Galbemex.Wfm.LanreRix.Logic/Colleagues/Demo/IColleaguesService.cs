/*
 * An empty interface that tags the Demo variant of the shared colleagues contract.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Colleagues.Demo;

public interface IColleaguesService : Colleagues.IColleaguesService
{
}
