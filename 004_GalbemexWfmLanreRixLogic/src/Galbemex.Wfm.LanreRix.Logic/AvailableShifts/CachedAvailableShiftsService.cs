/*
 * Puts a per-account cache in front of the REST available-shifts service. Shift listings are read
 * through an EventModelAccountCache keyed by the selected account's Guid, and the cache is given
 * GetModelsFromApi as its loader. The loader forwards to the REST service. Single-shift lookups
 * and the availability check go straight to the REST service. Each change to a yes-please (delete,
 * confirm, update) first awaits the REST call and only then asks the cache to refresh, so the
 * refresh follows the change.
 */
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore;
using Galbemex.Wfm.LanreRix.Logic.Common;
using Galbemex.Wfm.LanreRix.Logic.AvailableShifts.Models;

namespace Galbemex.Wfm.LanreRix.Logic.AvailableShifts;

internal sealed class CachedAvailableShiftsService : ServiceBase, IAvailableShiftsService
{
    private readonly IRestAvailableShiftsService _AvailableShiftsService;
    private readonly IAccountService _AccountService;
    /// <summary>
    /// Built in the constructor from the bus, the app states and GetModelsFromApi as loader; the
    /// cache decides when the loader runs.
    /// </summary>
    private readonly EventModelAccountCache<AvailableShiftEventModelBase> _GetAvailableShiftsCache;

    public CachedAvailableShiftsService(IRestAvailableShiftsService availableShiftsService, IAccountService accountService, IBus bus, IAppStates appStates) : base(accountService)
    {
        _AvailableShiftsService = availableShiftsService ?? throw new ArgumentNullException(nameof(availableShiftsService));
        _AccountService = accountService ?? throw new ArgumentNullException(nameof(accountService));
        _GetAvailableShiftsCache = new EventModelAccountCache<AvailableShiftEventModelBase>(bus, GetModelsFromApi, appStates);
    }

    private Task<IEnumerable<AvailableShiftEventModelBase>?> GetModelsFromApi(DateTime start, DateTime end, CancellationToken cancellationToken)
        => _AvailableShiftsService.GetAvailableShiftsAsync(start, end, cancellationToken);
    
    /// <summary>
    /// The account Guid is resolved from ServiceBase on every call, so switching the selected
    /// account changes the key passed to the cache.
    /// </summary>
    public Task<IEnumerable<AvailableShiftEventModelBase>?> GetAvailableShiftsAsync(DateTime start, DateTime end, CancellationToken cancellationToken)
        => _GetAvailableShiftsCache.GetModels(GetSelectedAccountGuid(), start, end, cancellationToken);

    public Task<bool> IsAvailableShiftsAvailableAsync(CancellationToken cancellationToken)
        => _AvailableShiftsService.IsAvailableShiftsAvailableAsync(cancellationToken);

    /// <summary>
    /// Not cached: every lookup of a single shift reaches the REST service.
    /// </summary>
    public Task<AvailableShiftEventModelBase?> GetYesPleaseAsync(string shiftKey, CancellationToken cancellationToken)
    {
        return _AvailableShiftsService.GetYesPleaseAsync(shiftKey, cancellationToken);
    }

    public async Task<AvailableShiftEventModelBase?> DeleteYesPleaseAsync(string shiftKey, CancellationToken cancellationToken)
    {
        var result = await _AvailableShiftsService.DeleteYesPleaseAsync(shiftKey, cancellationToken);
        // Runs only after the delete call has completed, and runs even when the result is null; if
        // the call throws, no refresh is requested.
        _GetAvailableShiftsCache.RequestRefresh();
        return result;
    }

    public async Task<AvailableShiftEventModelBase?> ConfirmYesPleaseAsync(string shiftKey, string yesPleaseComment, CancellationToken cancellationToken)
    {
        // Confirm the yes please event ourself
        var result = await _AvailableShiftsService.ConfirmYesPleaseAsync(shiftKey, yesPleaseComment, cancellationToken);
        // Refresh the cache
        _GetAvailableShiftsCache.RequestRefresh();
        return result;
    }

    public async Task<AvailableShiftEventModelBase?> UpdateYesPleaseAsync(string shiftId, string yesPleaseComment, CancellationToken cancellationToken)
    {
        var result = await _AvailableShiftsService.UpdateYesPleaseAsync(shiftId, yesPleaseComment, cancellationToken);
        // Same order as delete: the refresh is requested once the update returns, whether its
        // result is null or not.
        _GetAvailableShiftsCache.RequestRefresh();
        return result;
    }
}
