/*
 * Shows the localized alert about an overlap with existing callout requests whenever a refused
 * request carries this error code, compared ignoring case.
 */
using LanreRix.Resources;

namespace LanreRix.MessageBus.Handlers.Errors.Callout;

public sealed class OverlapWithExistingCalloutRequestsErrorMessageHandler : ErrorCodeMessageHandlerBase
{
    public OverlapWithExistingCalloutRequestsErrorMessageHandler()
        : base("overlap_with_existing_callout_requests", () => AppLocalization.Alert_CalloutOverlapsCalloutRequest)
    {
    }
}
