/*
 * Receives each ValidationErrorMessage from the bus and offers its exception to the error handlers
 * the container gives, in their registration order. The first handler that returns true has shown
 * its alert, and the rest are skipped.
 */
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Core.Clients.Rest.Exceptions;
using Galbemex.Wfm.LanreRix.Data.Messages;
using LanreRix.MessageBus.Handlers.Errors;

namespace LanreRix.MessageBus.Handlers;

/// <summary>
///     Passes each request the web API refused to the error handlers, in their registration order, until one tells the user.
/// </summary>
public sealed class ValidationErrorMessageHandler : IMessageHandler, ISubscriber<ValidationErrorMessage>, IDisposable
{
    private readonly IBus _Bus;
    /// <summary>
    /// The container enumerates these in the order they were registered, which decides which
    /// handler wins when several match.
    /// </summary>
    private readonly IEnumerable<IErrorMessageHandler> _ErrorMessageHandlers;
    private IDisposable? _Subscription;

    public ValidationErrorMessageHandler(IBus bus, IEnumerable<IErrorMessageHandler> errorMessageHandlers)
    {
        _Bus = bus ?? throw new ArgumentNullException(nameof(bus));
        _ErrorMessageHandlers = errorMessageHandlers ?? throw new ArgumentNullException(nameof(errorMessageHandlers));
    }

    public void Initialize()
    {
        _Subscription ??= _Bus.Subscribe<ValidationErrorMessage>(this);
    }

    public void Notify(ValidationErrorMessage message)
    {
        // A null message, or an exception of another type, is ignored.
        if (message?.Exception is RestRequestValidationErrorException exception)
        {
            // FirstOrDefault is used only to stop at the first handler that returns true; its
            // result is discarded. If no handler matches, nothing is shown.
            _ErrorMessageHandlers.FirstOrDefault(handler => handler.Handle(exception));
        }
    }

    public void Dispose()
    {
        _Subscription?.Dispose();
        _Subscription = null;
    }
}
