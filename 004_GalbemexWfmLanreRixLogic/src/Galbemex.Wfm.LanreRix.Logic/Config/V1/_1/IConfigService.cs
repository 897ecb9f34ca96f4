/*
 * An empty interface that tags the V1._1 variant of the shared config service contract.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Config.V1._1
{
    public interface IConfigService : Config.IConfigService
    {
    }
}
