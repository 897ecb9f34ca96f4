/*
 * Wraps the callouts service for the callout pages. Most methods pass their arguments straight
 * through. The list queries turn a null result into an empty sequence, so callers can enumerate
 * without checks. The detail and edit view models call GetCalloutRequestKeys to learn which shift
 * category and reason code a request carries, and then match those keys against the loaded lists.
 */
using System.Collections.Generic;
using System.Threading;
using Galbemex.Wfm.LanreRix.Data.Resources.Calendar.Constants;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.Logic.Callouts;
using Galbemex.Wfm.LanreRix.Logic.Callouts.Models;

namespace LanreRix.UI.Pages.Callouts.Models;

/// <summary>
///     The callout pages' access to the callout logic.
/// </summary>
public sealed class CalloutDomainModel
{
    private readonly ICalloutsService _CalloutsService;

    public CalloutDomainModel(ICalloutsService calloutsService)
    {
        _CalloutsService = calloutsService ?? throw new ArgumentNullException(nameof(calloutsService));
    }

    /// <summary>
    /// Awaits the service here so that a null list can be replaced by an empty one.
    /// </summary>
    public async Task<IEnumerable<ShiftCategoryModel>> GetShiftCategories(string departmentCode, CancellationToken cancellationToken = default)
        => await _CalloutsService.GetShiftCategories(departmentCode, cancellationToken) ?? [];

    /// <summary>
    /// The optional key is forwarded to the service; the callers in these pages pass only the
    /// department code.
    /// </summary>
    public async Task<IEnumerable<ReasonCodeModel>> GetReasonCodes(string departmentCode, string? reasonCodeKey = null, CancellationToken cancellationToken = default)
        => await _CalloutsService.GetReasonCodes(departmentCode, reasonCodeKey!, cancellationToken) ?? [];

    public Task<CalloutDefaultValuesModel> GetDefaultValues(CancellationToken cancellationToken = default)
        => _CalloutsService.GetDefaultValues(cancellationToken);

    public Task<bool> IsReasonCodeRequired(CancellationToken cancellationToken = default)
        => _CalloutsService.IsReasonCodeRequired(cancellationToken);

    public Task<CalloutRequestEventModelBase> GetCalloutRequest(string key, CancellationToken cancellationToken = default)
        => _CalloutsService.GetCalloutRequest(key, cancellationToken);

    /// <summary>
    ///     The request's reason code and shift category keys: the calendar event's where it names them, else the
    ///     request's from the service (which keeps it in a cache, as it was before an edit).
    /// </summary>
    public async Task<(string? ShiftCategoryKey, string? ReasonCodeKey)> GetCalloutRequestKeys(CalloutRequestEventModelBase request, CancellationToken cancellationToken = default)
    {
        // Only the reason code key decides the source. If the event holds it, the event's
        // properties are used even when they lack a shift category key, which then comes back
        // null. Otherwise a single service call fetches the stored request by its key.
        var properties = request.ExtendedProperties.ContainsKey(CalloutRequestExtendedProperties.ReasonCodeKey)
            ? request.ExtendedProperties
            : (await GetCalloutRequest(request.Key.Key, cancellationToken))?.ExtendedProperties;
        // Each key is the stored value's ToString; a missing entry, or a null fetched request,
        // gives null. For example, event properties holding only a reason code key yield a null
        // shift category key and that reason code key's text.
        return (properties?.GetValueOrDefault(CalloutRequestExtendedProperties.ShiftCategoryKey)?.ToString(), properties?.GetValueOrDefault(CalloutRequestExtendedProperties.ReasonCodeKey)?.ToString());
    }

    /// <summary>
    /// The service takes the cancellation token before the two keys, unlike this method's parameter
    /// order; the edit call below does the same.
    /// </summary>
    public Task<CalloutRequestEventModelBase> CreateCalloutRequest(string departmentCode, string parentKey, DateTime start, DateTime end, string comment, string? reasonCodeKey, string? shiftCategoryKey, CancellationToken cancellationToken = default)
        => _CalloutsService.CreateCalloutRequest(departmentCode, parentKey, start, end, comment, cancellationToken, reasonCodeKey!, shiftCategoryKey!);

    public Task<CalloutRequestEventModelBase> EditCalloutRequest(string key, string departmentCode, string parentKey, DateTime start, DateTime end, string comment, string? reasonCodeKey, string? shiftCategoryKey, CancellationToken cancellationToken = default)
        => _CalloutsService.EditCalloutRequest(key, departmentCode, parentKey, start, end, comment, cancellationToken, reasonCodeKey!, shiftCategoryKey!);

    public Task<string> DeleteCalloutRequest(string key, CancellationToken cancellationToken = default)
        => _CalloutsService.DeleteCalloutRequest(key, cancellationToken);
}
