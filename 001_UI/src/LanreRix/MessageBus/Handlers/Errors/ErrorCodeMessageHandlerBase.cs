using LanreRix.Resources;

namespace LanreRix.MessageBus.Handlers.Errors;

/// <summary>
///     An error handler for one error code of the web API, whatever the request.
/// </summary>
public abstract class ErrorCodeMessageHandlerBase : ErrorMessageHandlerBase
{
    private readonly string _ErrorCode;
    private readonly Func<string> _Message;

    /// <param name="message">The message in the app's language when the error comes.</param>
    protected ErrorCodeMessageHandlerBase(string errorCode, Func<string> message)
    {
        _ErrorCode = errorCode ?? throw new ArgumentNullException(nameof(errorCode));
        _Message = message ?? throw new ArgumentNullException(nameof(message));
    }

    protected override string Title => AppLocalization.Alert_Error;

    protected override bool CanHandle(string resourceUrl, string? errorCode)
        => string.Equals(errorCode, _ErrorCode, StringComparison.OrdinalIgnoreCase);

    protected override string GetMessage(string? errorCode) => _Message();
}
