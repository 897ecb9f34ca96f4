/*
 * Gives the demo extra service its own type, adding no members.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Extra.Demo;

public interface IExtraService : Extra.IExtraService
{
}
