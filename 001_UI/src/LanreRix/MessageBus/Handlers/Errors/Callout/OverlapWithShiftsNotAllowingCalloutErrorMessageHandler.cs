/*
 * Shows the localized alert about an overlap with shifts that allow no callout when a refused
 * request carries this error code; the text is read only when the error arrives.
 */
using LanreRix.Resources;

namespace LanreRix.MessageBus.Handlers.Errors.Callout;

public sealed class OverlapWithShiftsNotAllowingCalloutErrorMessageHandler : ErrorCodeMessageHandlerBase
{
    public OverlapWithShiftsNotAllowingCalloutErrorMessageHandler()
        : base("overlap_with_shifts_not_allowing_callout", () => AppLocalization.Alert_CalloutOverlapsShiftNotAllowingCallout)
    {
    }
}
