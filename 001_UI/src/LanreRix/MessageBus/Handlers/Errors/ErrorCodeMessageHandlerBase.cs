namespace LanreRix.MessageBus.Handlers.Errors;

/// <summary>
///     An error handler for one error code of the web API, whatever the request.
/// </summary>
public abstract class ErrorCodeMessageHandlerBase : ErrorMessageHandlerBase
{
    private readonly string _ErrorCode;
    private readonly string _Message;

    protected ErrorCodeMessageHandlerBase(string errorCode, string message)
    {
        _ErrorCode = errorCode ?? throw new ArgumentNullException(nameof(errorCode));
        _Message = message ?? throw new ArgumentNullException(nameof(message));
    }

    protected override string Title => "Feil";

    protected override bool CanHandle(string resourceUrl, string? errorCode)
        => string.Equals(errorCode, _ErrorCode, StringComparison.OrdinalIgnoreCase);

    protected override string GetMessage(string? errorCode) => _Message;
}
