namespace LanreRix.MessageBus.Handlers.Errors.Callout;

public sealed class OverlapWithShiftsNotAllowingCalloutErrorMessageHandler : ErrorCodeMessageHandlerBase
{
    public OverlapWithShiftsNotAllowingCalloutErrorMessageHandler()
        : base("overlap_with_shifts_not_allowing_callout", "Utrykningen overlapper med en vakt som ikke tillater utrykning.")
    {
    }
}
