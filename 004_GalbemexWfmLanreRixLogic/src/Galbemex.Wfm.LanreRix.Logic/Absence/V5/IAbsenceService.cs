/*
 * Absence service contract in the V5 namespace; it adds no members.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Absence.V5
{
    public interface IAbsenceService : Absence.IAbsenceService
    {
    }
}
