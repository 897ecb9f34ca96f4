/*
 * Builds and sends HTTP requests for derived clients and returns the outcome as a LanguageExt
 * Result instead of throwing. The public Get, Post, Put and Delete helpers all go through
 * SendAsync. SendAsync builds the absolute URI with CreateUri, adds the bearer token and extra
 * headers, and maps each exception to a RestRequestException subtype. Only GET carries a query
 * object. The status code is not checked here, so a 404 or 500 response comes back as a successful
 * Result, and the caller must inspect it and dispose it.
 */
using System.Net.Http.Headers;
using System.Text;
using Galbemex.Wfm.LanreRix.Core.Clients.Rest.Enums;
using Galbemex.Wfm.LanreRix.Core.Clients.Rest.Exceptions;
using Galbemex.Wfm.LanreRix.Core.Clients.Rest.Helpers;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Logging;
using LanguageExt.Common;
using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Core.Clients.Rest;

/// <summary>
/// Sends requests through <see cref="HttpClient"/>: the URL from base address and route, the query string from the
/// request object, the bearer token and extra headers. Hands back the response, or the exception the call ended in.
/// </summary>
public abstract class HttpClientBase
{
    protected readonly ILogger _Logger;

    protected HttpClientBase(ILogger logger)
    {
        // The constructor rejects a null logger, so derived classes can use _Logger without a null
        // check.
        _Logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    /// <summary>
    /// The derived class supplies the client. Its BaseAddress plays no part, because CreateUri
    /// always builds an absolute URI.
    /// </summary>
    protected abstract HttpClient HttpClient { get; }

    protected ByteArrayContent GetBodyContent(object? body, BodyContentTypes bodyContentType)
    {
        // Any format other than Json is rejected at once, before any bytes are produced.
        if (bodyContentType != BodyContentTypes.Json)
        {
            throw new ArgumentOutOfRangeException(nameof(bodyContentType), bodyContentType, null);
        }

        // A null body becomes zero bytes rather than the JSON text null. It is still labelled
        // application/json with the utf-8 charset.
        byte[] bytes = body is null ? Array.Empty<byte>() : Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
        var content = new ByteArrayContent(bytes);
        content.Headers.ContentType = new MediaTypeHeaderValue("application/json") { CharSet = "utf-8" };
        return content;
    }

    /// <summary>
    /// The parameter order differs from the other helpers: the token comes before query,
    /// accessToken and headers. Passing arguments by name avoids mixing them up.
    /// </summary>
    protected Task<Result<HttpResponseMessage>> GetHttpGetResponseMessageAsync(string baseUrl, string resourceUrl, CancellationToken cancellationToken, object? query, string? accessToken, Dictionary<string, string> headers)
    {
        return SendAsync(HttpMethod.Get, baseUrl, resourceUrl, query, null, headers, accessToken, cancellationToken);
    }

    protected Task<Result<HttpResponseMessage>> PostHttpResponseMessageAsync(string baseUrl, string resourceUrl, ByteArrayContent body, Dictionary<string, string> headers, string? accessToken, CancellationToken cancellationToken)
    {
        return SendAsync(HttpMethod.Post, baseUrl, resourceUrl, null, body, headers, accessToken, cancellationToken);
    }

    protected Task<Result<HttpResponseMessage>> PutHttpResponseMessageAsync(string baseUrl, string resourceUrl, ByteArrayContent body, Dictionary<string, string> headers, string? accessToken, CancellationToken cancellationToken)
    {
        return SendAsync(HttpMethod.Put, baseUrl, resourceUrl, null, body, headers, accessToken, cancellationToken);
    }

    protected Task<Result<HttpResponseMessage>> DeleteHttpResponseMessageAsync(string baseUrl, string resourceUrl, Dictionary<string, string> headers, string? accessToken, CancellationToken cancellationToken)
    {
        return SendAsync(HttpMethod.Delete, baseUrl, resourceUrl, null, null, headers, accessToken, cancellationToken);
    }

    private async Task<Result<HttpResponseMessage>> SendAsync(HttpMethod method, string baseUrl, string resourceUrl, object? query, HttpContent? body, Dictionary<string, string>? headers, string? accessToken, CancellationToken cancellationToken)
    {
        try
        {
            // The using disposes the request after sending. HttpRequestMessage disposal also
            // disposes its Content, so a ByteArrayContent passed in cannot be reused for a retry.
            // A malformed URL from CreateUri throws here, inside the try, and ends up as a plain
            // RestRequestException.
            using var request = new HttpRequestMessage(method, CreateUri(baseUrl, resourceUrl, query)) { Content = body };

            // A null, empty or whitespace token sends no Authorization header at all.
            if (!string.IsNullOrWhiteSpace(accessToken))
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
            }

            // A null headers dictionary is treated as empty.
            foreach (KeyValuePair<string, string> header in headers ?? new())
            {
                // The boolean result is ignored. A header that does not belong in request headers,
                // such as Content-Type, is silently dropped, and values are not validated.
                request.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }

            return await HttpClient.SendAsync(request, cancellationToken).ConfigureAwait(false);
        }
        catch (OperationCanceledException exception) when (cancellationToken.IsCancellationRequested)
        {
            return new Result<HttpResponseMessage>(new RestRequestOperationCanceledException(resourceUrl, exception));
        }
        catch (OperationCanceledException exception)
        {
            // HttpClient cancels a request itself when its Timeout elapses.
            return new Result<HttpResponseMessage>(new RestRequestTimeoutException(resourceUrl, exception));
        }
        catch (HttpRequestException exception) when (exception.HttpRequestError is HttpRequestError.ConnectionError or HttpRequestError.NameResolutionError)
        {
            // A server that can't be reached at all (refused, host unreachable or unknown) gives no answer either.
            return new Result<HttpResponseMessage>(new RestRequestTimeoutException(resourceUrl, exception));
        }
        catch (Exception exception)
        {
            // Every remaining failure, including other HttpRequestException errors and URI format
            // errors, is wrapped with its message. So SendAsync reports failures through the
            // Result rather than by throwing.
            return new Result<HttpResponseMessage>(new RestRequestException(resourceUrl, exception));
        }
    }

    private static Uri CreateUri(string baseUrl, string resourceUrl, object? query)
    {
        // Slashes at the join are normalised. Base "X/api/" and route "/events" both trimmed give
        // "X/api/events", with exactly one slash between them.
        string url = $"{baseUrl.TrimEnd('/')}/{resourceUrl.TrimStart('/')}";

        Dictionary<string, string> parameters = RestHelper.ConvertObjectToDictionary(query);
        if (parameters.Count > 0)
        {
            // Keys and values are percent-escaped; for example, Name "a b" becomes Name=a%20b.
            // Reflection does not promise any property order, so parameter order may vary.
            string queryString = string.Join("&", parameters.Select(p => $"{RestHelper.UrlEncode(p.Key)}={RestHelper.UrlEncode(p.Value)}"));
            // A route that already contains '?' gets the new parameters appended with '&'. For
            // example, "events?x=1" with Count 5 becomes "events?x=1&Count=5".
            url += (url.Contains('?') ? "&" : "?") + queryString;
        }

        return new Uri(url);
    }
}
