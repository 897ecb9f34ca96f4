/*
 * Posts a JSON body to an OAuth endpoint and returns the outcome as a Result<T?> instead of
 * throwing. The base class serializes the request object and sends it with the caller's headers;
 * if the send fails, that failed result is returned unchanged. A received response is read as text
 * and mapped by status code: 2xx deserializes into T, 4xx becomes a validation exception with the
 * parsed error body, 5xx keeps the raw text, and any other code becomes a redirection exception.
 */
using System.Net;
using Galbemex.Wfm.LanreRix.Core.Clients.Rest;
using Galbemex.Wfm.LanreRix.Core.Clients.Rest.Enums;
using Galbemex.Wfm.LanreRix.Core.Clients.Rest.Exceptions;
using Galbemex.Wfm.LanreRix.Data.Common.ErrorHandling;
using Galbemex.Wfm.LanreRix.Data.Common.Interfaces;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Logging;
using LanguageExt.Common;
using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Data.Common;

/// <summary>
/// Http client for the OAuth endpoints of an on-premise installation; sends no tokens.
/// </summary>
public class OnPremiseOauthHttpClient : HttpClientBase, IOauthHttpClient
{
    protected override HttpClient HttpClient { get; }

    public OnPremiseOauthHttpClient(HttpClient httpClient, ILogger logger)
        : base(logger)
    {
        HttpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
    }

    public virtual async Task<Result<T?>> PostAsync<T>(string baseUrl, string resourceUrl, object? requestObject, Dictionary<string, string> headerLookup, string routingId, CancellationToken cancellationToken)
    {
        ByteArrayContent body = GetBodyContent(requestObject, BodyContentTypes.Json);

        // A null header lookup becomes an empty dictionary before the base call.
        Result<HttpResponseMessage> httpResponse = await PostHttpResponseMessageAsync(baseUrl, resourceUrl, body, headerLookup ?? new(), null, cancellationToken).ConfigureAwait(false);

        return await httpResponse.Match(
            async httpResponseMessage =>
            {
                string responseContent = await httpResponseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);
                _Logger.Debug($"{httpResponseMessage.StatusCode}\t{resourceUrl}");
                return ReadResponse<T>(httpResponseMessage.StatusCode, resourceUrl, responseContent);
            },
            exception => Task.FromResult(new Result<T?>(exception)));
    }

    private static Result<T?> ReadResponse<T>(HttpStatusCode statusCode, string resourceUrl, string responseContent)
    {
        int statusCodeValue = (int)statusCode;

        if (statusCodeValue is >= 200 and < 300)
        {
            // An empty or whitespace body yields default, for example null for a class type, and
            // the deserializer is not called.
            return new Result<T?>(string.IsNullOrWhiteSpace(responseContent) ? default : JsonConvert.DeserializeObject<T>(responseContent));
        }

        if (statusCodeValue is >= 400 and < 500)
        {
            try
            {
                // An empty body deserializes to null, so the exception carries a null error.
                // Malformed JSON throws and is handled by the catch below.
                WebApiError? error = JsonConvert.DeserializeObject<ErrorResponse>(responseContent)?.Error;
                return new Result<T?>(new RestRequestValidationErrorException(resourceUrl, statusCode, error));
            }
            catch (JsonException exception)
            {
                return new Result<T?>(new RestRequestException(resourceUrl, exception));
            }
        }

        // This handles codes outside both ranges: 500 and above is a server error, and anything
        // else, for example 302, is a redirection.
        return statusCodeValue >= 500
            ? new Result<T?>(new RestRequestServerErrorException(resourceUrl, statusCode, responseContent))
            : new Result<T?>(new RestRequestRedirectionException(resourceUrl, statusCode));
    }
}
