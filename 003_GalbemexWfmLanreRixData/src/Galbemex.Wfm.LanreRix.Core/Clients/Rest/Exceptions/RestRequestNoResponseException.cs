/*
 * Failure for a request to which the web API gave no response; its message names the resource URL.
 */
namespace Galbemex.Wfm.LanreRix.Core.Clients.Rest.Exceptions;

public sealed class RestRequestNoResponseException : RestRequestException
{
    public RestRequestNoResponseException(string resourceUrl)
        : base(resourceUrl, $"The request \"{resourceUrl}\" got no response.")
    {
    }
}
