/*
 * Failure for a request that was stopped through the caller's cancellation token; HttpClientBase
 * creates it only when that token reports cancellation.
 */
namespace Galbemex.Wfm.LanreRix.Core.Clients.Rest.Exceptions;

public sealed class RestRequestOperationCanceledException : RestRequestException
{
    public RestRequestOperationCanceledException(string resourceUrl, Exception innerException)
        : base(resourceUrl, $"The request \"{resourceUrl}\" was canceled.", innerException)
    {
    }
}
