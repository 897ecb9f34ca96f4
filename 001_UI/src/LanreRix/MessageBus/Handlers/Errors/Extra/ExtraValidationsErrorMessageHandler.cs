using LanreRix.Resources;

namespace LanreRix.MessageBus.Handlers.Errors.Extra;

/// <summary>
///     The server refused an extra request (create, change or delete).
/// </summary>
public sealed class ExtraValidationsErrorMessageHandler : ResourceValidationsErrorMessageHandlerBase
{
    public ExtraValidationsErrorMessageHandler()
        : base("extra")
    {
    }

    protected override string Title => AppLocalization.Term_Extra;
}
