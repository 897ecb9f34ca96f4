/*
 * Turns a callout creation into a yes/no answer. It passes the parent event's department code and
 * key, the time range, the comment and an optional reason code key to
 * ICalloutsService.CreateCalloutRequest. Any non-null result counts as success.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Callouts.DomainModels;

public sealed class CreateCalloutRequestDomainModel
{
    private readonly ICalloutsService _CalloutsService;
    
    public CreateCalloutRequestDomainModel(ICalloutsService calloutsService)
    {
        _CalloutsService = calloutsService ?? throw new ArgumentNullException(nameof(calloutsService));
    }

    public async Task<bool> CreateRequest(string parentEventDepartmentCode, string parentEventKey, DateTime start,
        DateTime end, string comment, CancellationToken cancellationToken, string reasonCodeKey = null)
    {
        var result = await _CalloutsService.CreateCalloutRequest(parentEventDepartmentCode,
            parentEventKey, start, end, comment, cancellationToken, reasonCodeKey);

        // Only a null result maps to false; an exception from the service propagates to the caller
        // instead.
        return result != null;
    }
}
