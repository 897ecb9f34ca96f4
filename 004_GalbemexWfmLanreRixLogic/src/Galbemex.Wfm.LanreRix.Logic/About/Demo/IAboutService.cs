/*
 * About service contract in the Demo namespace; it adds no members.
 */
namespace Galbemex.Wfm.LanreRix.Logic.About.Demo;

public interface IAboutService : About.IAboutService
{
}
