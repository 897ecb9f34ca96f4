/*
 * Resolves which version of the available-shifts service to use through
 * IAvailableShiftsServiceFactory on every call, then forwards to that version. When the factory
 * returns null, each method returns null and the availability check returns false, without
 * touching any shift data. No service instance is kept between calls, so each operation runs the
 * factory again. Confirming adds a guard on top of forwarding: it reads the shift first and skips
 * the confirm call when the shift is already confirmed.
 */
using Galbemex.Wfm.LanreRix.Logic.AvailableShifts.Factories;
using Galbemex.Wfm.LanreRix.Logic.AvailableShifts.Models;

namespace Galbemex.Wfm.LanreRix.Logic.AvailableShifts;

internal sealed class RestAvailableShiftsService : IRestAvailableShiftsService, IAvailableShiftsService
{
    /// <summary>
    /// Queried at the start of every method; its result decides both whether the feature is present
    /// and which version handles the call.
    /// </summary>
    private readonly IAvailableShiftsServiceFactory _AvailableShiftsServiceFactory;

    public RestAvailableShiftsService(IAvailableShiftsServiceFactory availableShiftsServiceFactory)
    {
        _AvailableShiftsServiceFactory = availableShiftsServiceFactory ?? throw new ArgumentNullException(nameof(availableShiftsServiceFactory));
    }

    public async Task<IEnumerable<AvailableShiftEventModelBase>?> GetAvailableShiftsAsync(DateTime start, DateTime end, CancellationToken cancellationToken)
    {
        var availableShiftsService = await _AvailableShiftsServiceFactory.Create(cancellationToken);

        if (availableShiftsService is null)
            return null;

        return await availableShiftsService.GetAvailableShiftsAsync(start, end, cancellationToken);
    }

    public async Task<bool> IsAvailableShiftsAvailableAsync(CancellationToken cancellationToken)
    {
        var availableShiftsService = await _AvailableShiftsServiceFactory.Create(cancellationToken);

        // Short-circuits: the resolved service's own check is awaited only when the factory
        // returned one.
        return availableShiftsService is not null
               && await availableShiftsService.IsAvailableShiftsAvailableAsync(cancellationToken);
    }

    public async Task<AvailableShiftEventModelBase?> GetYesPleaseAsync(string shiftKey, CancellationToken cancellationToken)
    {
        var availableShiftsService = await _AvailableShiftsServiceFactory.Create(cancellationToken);

        if (availableShiftsService is null)
            return null;

        return await availableShiftsService.GetYesPleaseAsync(shiftKey, cancellationToken);
    }

    public async Task<AvailableShiftEventModelBase?> DeleteYesPleaseAsync(string shiftKey, CancellationToken cancellationToken)
    {
        var availableShiftsService = await _AvailableShiftsServiceFactory.Create(cancellationToken);

        if (availableShiftsService is null)
            return null;

        return await availableShiftsService.DeleteYesPleaseAsync(shiftKey, cancellationToken);
    }

    public async Task<AvailableShiftEventModelBase?> ConfirmYesPleaseAsync(string shiftKey, string yesPleaseComment, CancellationToken cancellationToken)
    {
        var availableShiftService = await _AvailableShiftsServiceFactory.Create(cancellationToken);

        if (availableShiftService is null)
            return null;

        // First confirm that the shift is not already confirmed
        var existingAvailableShift = await GetYesPleaseAsync(shiftKey, cancellationToken);
        // The lookup goes through GetYesPleaseAsync, so the factory runs a second time. If it
        // shows YesPlease true, the existing model is returned and no confirm is sent, so
        // confirming twice sends one request. A null lookup or YesPlease false goes on to confirm.
        if (existingAvailableShift is {YesPlease: true})
        {
            return existingAvailableShift;
        }

        var result = await availableShiftService.ConfirmYesPleaseAsync(shiftKey, yesPleaseComment, cancellationToken);

        // When the confirm yields null, the earlier lookup is returned instead; that is the
        // unconfirmed model, or null if the lookup found nothing.
        return result ?? existingAvailableShift;
    }

    public async Task<AvailableShiftEventModelBase?> UpdateYesPleaseAsync(string shiftId, string yesPleaseComment, CancellationToken cancellationToken)
    {
        var availableShiftsService = await _AvailableShiftsServiceFactory.Create(cancellationToken);

        if (availableShiftsService is null)
            return null;

        return await availableShiftsService.UpdateYesPleaseAsync(shiftId, yesPleaseComment, cancellationToken);
    }
}
