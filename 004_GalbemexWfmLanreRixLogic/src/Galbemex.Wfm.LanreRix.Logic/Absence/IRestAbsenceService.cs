/*
 * REST-backed variant of the absence service, adding no members of its own.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Absence
{
    public interface IRestAbsenceService : IAbsenceService
    {
    }
}
