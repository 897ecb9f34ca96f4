/*
 * Turns a callout edit into a yes/no answer. It forwards the request key, department, day data
 * key, time range, comment and optional reason code key to ICalloutsService.EditCalloutRequest.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Callouts.DomainModels;

public sealed class EditCalloutRequestDomainModel
{
    private readonly ICalloutsService _CalloutsService;

    public EditCalloutRequestDomainModel(ICalloutsService calloutsService)
    {
        _CalloutsService = calloutsService ?? throw new ArgumentNullException(nameof(calloutsService));
    }

    public async Task<bool> EditRequest(string selfServiceKey, string departmentCode, string dayDataKey,
        DateTime fromTime, DateTime toTime, string comment, CancellationToken cancellationToken, string reasonCodeKey = null)
    {
        var result = await _CalloutsService.EditCalloutRequest(selfServiceKey,
            departmentCode, dayDataKey, fromTime, toTime, comment, cancellationToken, reasonCodeKey);

        // Only a null result maps to false; exceptions from the service are not caught and reach
        // the caller.
        return result != null;
    }
}
