/*
 * Absence service contract in the Demo namespace; it adds no members.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Absence.Demo;

public interface IAbsenceService : Absence.IAbsenceService
{
}
