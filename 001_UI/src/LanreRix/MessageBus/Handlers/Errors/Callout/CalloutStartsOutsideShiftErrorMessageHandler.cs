/*
 * Shows the localized alert about a callout starting outside a shift whenever a refused request
 * carries the error code callout_starts_outside_shift, compared ignoring case.
 */
using LanreRix.Resources;

namespace LanreRix.MessageBus.Handlers.Errors.Callout;

public sealed class CalloutStartsOutsideShiftErrorMessageHandler : ErrorCodeMessageHandlerBase
{
    public CalloutStartsOutsideShiftErrorMessageHandler()
        : base("callout_starts_outside_shift", () => AppLocalization.Alert_CalloutStartsOutsideShift)
    {
    }
}
