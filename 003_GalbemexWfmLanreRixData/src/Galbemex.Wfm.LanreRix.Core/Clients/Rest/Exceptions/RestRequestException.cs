namespace Galbemex.Wfm.LanreRix.Core.Clients.Rest.Exceptions;

/// <summary>
/// A request to the web API that did not succeed; the base of every Rest request exception.
/// </summary>
public class RestRequestException : Exception
{
    public RestRequestException(string resourceUrl, Exception innerException)
        : this(resourceUrl, $"The request \"{resourceUrl}\" failed: {innerException?.Message}", innerException)
    {
    }

    protected RestRequestException(string resourceUrl, string message, Exception? innerException = null)
        : base(message, innerException)
    {
        ResourceUrl = resourceUrl;
    }

    public string ResourceUrl { get; }
}
