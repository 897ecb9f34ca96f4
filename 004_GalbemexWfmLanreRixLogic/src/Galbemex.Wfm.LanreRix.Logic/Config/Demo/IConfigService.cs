/*
 * An empty interface that tags the Demo variant of the shared config service contract.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Config.Demo;

public interface IConfigService : Config.IConfigService
{
}
