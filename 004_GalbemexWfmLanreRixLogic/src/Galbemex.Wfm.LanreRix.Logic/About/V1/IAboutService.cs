/*
 * About service contract in the V1 namespace; it adds no members.
 */
namespace Galbemex.Wfm.LanreRix.Logic.About.V1;

public interface IAboutService : About.IAboutService
{
}
