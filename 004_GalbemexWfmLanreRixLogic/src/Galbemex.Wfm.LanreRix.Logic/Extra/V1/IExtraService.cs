/*
 * Gives the V1 extra service its own type, adding no members.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Extra.V1;

public interface IExtraService : Extra.IExtraService
{
}
