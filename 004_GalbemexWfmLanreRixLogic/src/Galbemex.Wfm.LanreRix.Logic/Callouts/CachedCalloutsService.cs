/*
 * Wraps a callout service so that reads are cached per account and writes pass straight through.
 * Each read method takes the currently selected account from the base class and asks the matching
 * cache for an item under that account. Where one applies, it also passes a key: a self-service
 * key, a department code or a department/reason-code pair. The cache is built with a loader
 * delegate defined below, and each loader forwards to the wrapped service. Create, edit and delete
 * go directly to the wrapped service and do not read or write any of the caches here.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.Logic.Callouts.Models;
using Galbemex.Wfm.LanreRix.Logic.Common;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore;
using Galbemex.Wfm.LanreRix.ServiceLayer;
namespace Galbemex.Wfm.LanreRix.Logic.Callouts;

internal sealed class CachedCalloutsService : ServiceBase, ICalloutsService
{
    #region Constructor

    public CachedCalloutsService(IRestCalloutsService calloutsService, IAccountService accountService, IBus bus,
        IAppStates appStates) : base(accountService)
    {
        // The bus is checked first because it is only handed to the caches and is never kept in a
        // field. Every cache gets the same bus, the same app-state source and a loader method of
        // this class.
        if (bus == null)
            throw new ArgumentNullException(nameof(bus));

        _CalloutsService = calloutsService ?? throw new ArgumentNullException(nameof(calloutsService));
        _AccountService = accountService ?? throw new ArgumentNullException(nameof(accountService));
        // Key-based caches are queried with an account and a key, and their loaders take that key.
        // Account caches are queried with the account alone, and their loaders take only a
        // cancellation token.
        _CalloutRequestCache = new KeyBasedAccountCache<string, CalloutRequestEventModelBase>(bus, GetCalloutRequestEventModel, appStates);
        _CalloutReasonCodesCache = new KeyBasedAccountCache<Tuple<string, string>, IEnumerable<ReasonCodeModel>>(bus,
            GetReasonCodeModels, appStates);
        _CalloutShiftCategoriesCache = new KeyBasedAccountCache<string, IEnumerable<ShiftCategoryModel>>(bus,
            GetCalloutShiftCategoryModels, appStates);
        _CalloutDefaultValuesCache = new AccountCache<CalloutDefaultValuesModel>(bus, GetDefaultValuesModel, appStates);
        _IsCalloutRegistrationAvailableCache = new AccountCache<bool>(bus, GetIsCalloutRegistrationAvailable, appStates);
        _IsReasonCodeRequiredCache = new AccountCache<bool>(bus, GetIsReasonCodeRequired, appStates);
    }

    #endregion

    #region Interface implementation

    /// <summary>
    /// The selected account is read on every call, so a change of account between calls leads to a
    /// lookup under the new account. A null from the cache is returned unchanged.
    /// </summary>
    public Task<CalloutRequestEventModelBase> GetCalloutRequest(string selfServiceKey, CancellationToken cancellationToken)
    {
        var accountGuid = GetSelectedAccountGuid();
        return _CalloutRequestCache.GetCachedItem(accountGuid, selfServiceKey, cancellationToken);
    }

    /// <summary>
    /// Writes skip every cache in this class and are forwarded with all their arguments, including
    /// the optional keys that default to null.
    /// </summary>
    public Task<CalloutRequestEventModelBase> CreateCalloutRequest(string departmentCode, string dayDataKey, DateTime fromTime, DateTime toTime,
        string comment, CancellationToken cancellationToken, string reasonCodeKey = null, string shiftCategoryKey = null)
    {
        return _CalloutsService.CreateCalloutRequest(departmentCode, dayDataKey, fromTime, toTime, comment, cancellationToken, reasonCodeKey, shiftCategoryKey);
    }

    public Task<CalloutRequestEventModelBase> EditCalloutRequest(string selfServiceKey, string departmentCode, string dayDataKey, DateTime fromTime,
        DateTime toTime, string comment, CancellationToken cancellationToken, string reasonCodeKey = null, string shiftCategoryKey = null)
    {
        return _CalloutsService.EditCalloutRequest(selfServiceKey,departmentCode, dayDataKey, fromTime, toTime, comment, cancellationToken, reasonCodeKey, shiftCategoryKey);
    }

    /// <summary>
    /// Nothing is removed from _CalloutRequestCache here; the wrapped service's string result is
    /// returned as is.
    /// </summary>
    public Task<string> DeleteCalloutRequest(string selfServiceId, CancellationToken cancellationToken)
    {
        return _CalloutsService.DeleteCalloutRequest(selfServiceId, cancellationToken);
    }

    public async Task<IEnumerable<ReasonCodeModel>> GetReasonCodes(string departmentCode, string reasonCodeKey, CancellationToken cancellationToken)
    {
        var accountGuid = GetSelectedAccountGuid();
        // Tuple compares by its items, so two calls with the same department code and reason code
        // key map to the same cache key, even when both values are null.
        var result = await _CalloutReasonCodesCache.GetCachedItem(accountGuid, new Tuple<string, string>(departmentCode, reasonCodeKey), cancellationToken);
        // A null from the cache becomes an empty array, so callers can enumerate the result
        // without checking for null.
        return result ?? Array.Empty<ReasonCodeModel>();
    }

    public async Task<IEnumerable<ShiftCategoryModel>> GetShiftCategories(string departmentCode, CancellationToken cancellationToken)
    {
        var accountGuid = GetSelectedAccountGuid();
        var result = await _CalloutShiftCategoriesCache.GetCachedItem(accountGuid, departmentCode, cancellationToken);
        return result ?? Array.Empty<ShiftCategoryModel>();
    }
    
    /// <summary>
    /// Default values, registration availability and the reason-code flag are looked up per account
    /// only, with no extra key.
    /// </summary>
    public Task<CalloutDefaultValuesModel> GetDefaultValues(CancellationToken cancellationToken)
    {
        var accountGuid = GetSelectedAccountGuid();
        return _CalloutDefaultValuesCache.GetCachedItem(accountGuid, cancellationToken);
    }

    public Task<bool> IsCalloutRegistrationAvailable(CancellationToken cancellationToken)
    {
        var accountGuid = GetSelectedAccountGuid();
        return _IsCalloutRegistrationAvailableCache.GetCachedItem(accountGuid, cancellationToken);
    }

    public Task<bool> IsReasonCodeRequired(CancellationToken cancellationToken)
    {
        var accountGuid = GetSelectedAccountGuid();
        return _IsReasonCodeRequiredCache.GetCachedItem(accountGuid, cancellationToken);
    }

    #endregion

    #region Private methods

    /// <summary>
    /// This is the loader for _CalloutRequestCache and is called with the self-service key the
    /// cache was asked for.
    /// </summary>
    private Task<CalloutRequestEventModelBase> GetCalloutRequestEventModel(string selfServiceKey, CancellationToken cancellationToken)
    {
        return _CalloutsService.GetCalloutRequest(selfServiceKey, cancellationToken);
    }

    /// <summary>
    /// The tuple key is unpacked with Item1 as the department code and Item2 as the reason code
    /// key, the same order GetReasonCodes builds it in.
    /// </summary>
    public Task<IEnumerable<ReasonCodeModel>> GetReasonCodeModels(Tuple<string, string> keys, CancellationToken cancellationToken)
    {
        return _CalloutsService.GetReasonCodes(keys.Item1, keys.Item2, cancellationToken);
    }
    
    /// <summary>
    /// This is the loader for _CalloutShiftCategoriesCache, keyed by department code alone.
    /// </summary>
    public Task<IEnumerable<ShiftCategoryModel>> GetCalloutShiftCategoryModels(string departmentCode, CancellationToken cancellationToken)
    {
        return _CalloutsService.GetShiftCategories(departmentCode, cancellationToken);
    }

    public Task<CalloutDefaultValuesModel> GetDefaultValuesModel(CancellationToken cancellationToken)
    {
        return _CalloutsService.GetDefaultValues(cancellationToken);
    }

    
    public Task<bool> GetIsCalloutRegistrationAvailable(CancellationToken cancellationToken)
    {
        return _CalloutsService.IsCalloutRegistrationAvailable(cancellationToken);
    }

    
    public Task<bool> GetIsReasonCodeRequired(CancellationToken cancellationToken)
    {
        return _CalloutsService.IsReasonCodeRequired(cancellationToken);
    }
    
    #endregion

    #region Private members

    private readonly KeyBasedAccountCache<Tuple<string, string>, IEnumerable<ReasonCodeModel>> _CalloutReasonCodesCache;
    private readonly KeyBasedAccountCache<string, IEnumerable<ShiftCategoryModel>> _CalloutShiftCategoriesCache;
    private readonly ICalloutsService _CalloutsService;
    private readonly KeyBasedAccountCache<string, CalloutRequestEventModelBase> _CalloutRequestCache;
    private readonly AccountCache<CalloutDefaultValuesModel> _CalloutDefaultValuesCache;
    private readonly AccountCache<bool> _IsCalloutRegistrationAvailableCache;
    private readonly AccountCache<bool> _IsReasonCodeRequiredCache;
    private readonly IAccountService _AccountService;
    
    #endregion
}
