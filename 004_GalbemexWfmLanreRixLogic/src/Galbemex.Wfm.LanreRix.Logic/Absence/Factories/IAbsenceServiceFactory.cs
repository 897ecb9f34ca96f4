/*
 * Creates the absence service asynchronously, taking a cancellation token.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Absence.Factories
{
    public interface IAbsenceServiceFactory
    {
        Task<IAbsenceService> Create(CancellationToken cancellationToken);
    }
}
