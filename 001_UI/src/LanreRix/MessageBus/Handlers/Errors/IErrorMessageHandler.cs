using Galbemex.Wfm.LanreRix.Core.Clients.Rest.Exceptions;

namespace LanreRix.MessageBus.Handlers.Errors;

/// <summary>
///     Shows the user a request the web API refused, where the refusal is one this handler knows.
/// </summary>
public interface IErrorMessageHandler
{
    /// <returns>true when the handler knew the error and told the user.</returns>
    bool Handle(RestRequestValidationErrorException exception);
}
