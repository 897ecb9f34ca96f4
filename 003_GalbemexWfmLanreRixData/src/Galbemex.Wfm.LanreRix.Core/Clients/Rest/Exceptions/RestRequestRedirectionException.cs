/*
 * Failure for a request answered with a redirect status; the message shows the status as number
 * and name, for example 301 MovedPermanently.
 */
using System.Net;

namespace Galbemex.Wfm.LanreRix.Core.Clients.Rest.Exceptions;

public sealed class RestRequestRedirectionException : RestRequestException
{
    public RestRequestRedirectionException(string resourceUrl, HttpStatusCode statusCode)
        : base(resourceUrl, $"The request \"{resourceUrl}\" was redirected ({(int)statusCode} {statusCode}).")
    {
    }
}
