using System.Net;

namespace Galbemex.Wfm.LanreRix.Core.Clients.Rest.Exceptions;

/// <summary>
/// The web API refused the request (4xx); <see cref="Error"/> holds the error its body describes.
/// </summary>
public sealed class RestRequestValidationErrorException : RestRequestException
{
    public RestRequestValidationErrorException(string resourceUrl, HttpStatusCode statusCode, WebApiError? error)
        : base(resourceUrl, $"The request \"{resourceUrl}\" was refused ({(int)statusCode} {statusCode}): {error?.Code}")
    {
        Error = error;
    }

    public WebApiError? Error { get; }
}
