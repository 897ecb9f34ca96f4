/*
 * Failure for a server-side error status; the message holds the status as number and name,
 * followed by the response body text the caller passes in.
 */
using System.Net;

namespace Galbemex.Wfm.LanreRix.Core.Clients.Rest.Exceptions;

public sealed class RestRequestServerErrorException : RestRequestException
{
    public RestRequestServerErrorException(string resourceUrl, HttpStatusCode statusCode, string content)
        : base(resourceUrl, $"The request \"{resourceUrl}\" failed on the server ({(int)statusCode} {statusCode}): {content}")
    {
    }
}
