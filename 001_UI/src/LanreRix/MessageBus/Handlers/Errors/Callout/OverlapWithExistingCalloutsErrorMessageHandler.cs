/*
 * Shows the localized alert about an overlap with existing callouts whenever a refused request
 * carries this error code, compared ignoring case.
 */
using LanreRix.Resources;

namespace LanreRix.MessageBus.Handlers.Errors.Callout;

public sealed class OverlapWithExistingCalloutsErrorMessageHandler : ErrorCodeMessageHandlerBase
{
    public OverlapWithExistingCalloutsErrorMessageHandler()
        : base("overlap_with_existing_callouts", () => AppLocalization.Alert_CalloutOverlapsCallout)
    {
    }
}
