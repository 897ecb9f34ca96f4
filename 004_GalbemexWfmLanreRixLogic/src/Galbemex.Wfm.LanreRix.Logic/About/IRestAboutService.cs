/*
 * Separate type for the about service contract; it adds no members.
 */
namespace Galbemex.Wfm.LanreRix.Logic.About;

public interface IRestAboutService : IAboutService
{
}
