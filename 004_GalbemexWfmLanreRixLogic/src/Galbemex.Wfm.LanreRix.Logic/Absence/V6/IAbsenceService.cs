/*
 * Absence service contract in the V6 namespace; it adds no members.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Absence.V6
{
    public interface IAbsenceService : Absence.IAbsenceService
    {
    }
}
