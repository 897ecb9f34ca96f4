/*
 * Failure for a request that timed out; HttpClientBase also reports a server it cannot reach at
 * all this way.
 */
namespace Galbemex.Wfm.LanreRix.Core.Clients.Rest.Exceptions;

public sealed class RestRequestTimeoutException : RestRequestException
{
    public RestRequestTimeoutException(string resourceUrl, Exception innerException)
        : base(resourceUrl, $"The request \"{resourceUrl}\" timed out.", innerException)
    {
    }
}
