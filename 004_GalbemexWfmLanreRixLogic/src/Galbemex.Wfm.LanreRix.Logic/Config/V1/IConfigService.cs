/*
 * Gives the V1 config service its own type, adding no members.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Config.V1
{
    public interface IConfigService : Config.IConfigService
    {
    }
}
