/*
 * Creates the available-shifts service asynchronously, taking a cancellation token.
 */
namespace Galbemex.Wfm.LanreRix.Logic.AvailableShifts;

public interface IAvailableShiftsServiceFactory
{
    Task<IAvailableShiftsService> Create(CancellationToken cancellationToken);
}
