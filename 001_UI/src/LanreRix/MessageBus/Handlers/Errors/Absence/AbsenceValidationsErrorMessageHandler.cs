using LanreRix.Resources;

namespace LanreRix.MessageBus.Handlers.Errors.Absence;

/// <summary>
///     The server refused an absence request (create, change or delete).
/// </summary>
public sealed class AbsenceValidationsErrorMessageHandler : ResourceValidationsErrorMessageHandlerBase
{
    public AbsenceValidationsErrorMessageHandler()
        : base("absences")
    {
    }

    protected override string Title => AppLocalization.Term_Absence;
}
