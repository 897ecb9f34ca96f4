/*
 * Handle asks the subclass whether it takes the refusal, by resource URL and error code, runs its
 * side effect, shows the alert and returns true so the dispatcher stops. Returning false passes
 * the refusal on.
 */
using Galbemex.Wfm.LanreRix.Core.Clients.Rest.Exceptions;
using LanreRix.Resources;
using LanreRix.UI.Windows;

namespace LanreRix.MessageBus.Handlers.Errors;

/// <summary>
///     An error handler that tells the user, in an alert, about the refusals it knows.
/// </summary>
public abstract class ErrorMessageHandlerBase : IErrorMessageHandler
{
    public bool Handle(RestRequestValidationErrorException exception)
    {
        ArgumentNullException.ThrowIfNull(exception);

        var errorCode = exception.Error?.Code;
        // A null ResourceUrl becomes empty, so subclasses never see null there; a null Error gives
        // a null code.
        if (!CanHandle(exception.ResourceUrl ?? string.Empty, errorCode))
        {
            return false;
        }

        // The side effect comes before the alert; for example, the data-out-of-sync handler
        // publishes its refresh message first.
        OnHandle(errorCode);
        AppDialogs.Alert(GetMessage(errorCode), Title, AppLocalization.Command_Confirm);
        return true;
    }

    protected abstract string Title { get; }

    protected abstract bool CanHandle(string resourceUrl, string? errorCode);

    protected abstract string GetMessage(string? errorCode);

    protected virtual void OnHandle(string? errorCode)
    {
    }
}
