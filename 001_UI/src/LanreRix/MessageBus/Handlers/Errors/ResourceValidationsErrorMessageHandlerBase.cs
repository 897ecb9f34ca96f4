using LanreRix.Resources;

namespace LanreRix.MessageBus.Handlers.Errors;

/// <summary>
///     An error handler for every refusal of the requests to one resource of the web API.
/// </summary>
public abstract class ResourceValidationsErrorMessageHandlerBase : ErrorMessageHandlerBase
{
    private readonly string _ResourceName;

    protected ResourceValidationsErrorMessageHandlerBase(string resourceName)
    {
        _ResourceName = resourceName ?? throw new ArgumentNullException(nameof(resourceName));
    }

    protected override bool CanHandle(string resourceUrl, string? errorCode)
        => resourceUrl.Split('?')[0].Split('/').Contains(_ResourceName, StringComparer.OrdinalIgnoreCase);

    protected override string GetMessage(string? errorCode)
        => string.IsNullOrWhiteSpace(errorCode)
            ? AppLocalization.Alert_RequestRefused
            : string.Format(AppLocalization.Alert_RequestRefusedWithCode, errorCode);
}
