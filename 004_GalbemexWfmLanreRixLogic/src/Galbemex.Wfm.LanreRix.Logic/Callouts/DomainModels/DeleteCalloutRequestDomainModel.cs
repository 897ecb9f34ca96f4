/*
 * Turns a callout deletion into a yes/no answer. It parses the string that
 * ICalloutsService.DeleteCalloutRequest returns as a boolean.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Callouts.DomainModels;

public sealed class DeleteCalloutRequestDomainModel
{
    private readonly ICalloutsService _CalloutsService;

    public DeleteCalloutRequestDomainModel(ICalloutsService calloutsService)
    {
        _CalloutsService = calloutsService ?? throw new ArgumentNullException(nameof(calloutsService));
    }

    public async Task<bool> DeleteRequest(string selfServiceId, CancellationToken cancellationToken)
    {
        var result = await _CalloutsService.DeleteCalloutRequest(selfServiceId, cancellationToken);
        // Text such as "true" or "True" gives true; null, "false" or any other text gives false,
        // because TryParse sets the out value to false when parsing fails.
        bool.TryParse(result, out var outcome);
        return outcome;
    }
}
