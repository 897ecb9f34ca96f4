/*
 * Narrows IConfigService to a distinct type without adding any members.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Config
{
    public interface IRestConfigService : IConfigService
    {
    }
}
