/*
 * Wraps an injected HttpClient with PUT, GET, DELETE and POST methods that return a LanguageExt
 * Result<T> instead of throwing for HTTP failures. Each verb sends through the HttpClientBase
 * helpers and turns any non-401 response into a value or a typed exception via DeserializeObject.
 * On a 401 it asks the activation data service for a new access token from the refresh token in
 * the options, then resends once with that token through HandleRetryHttpResponse. Failures pass
 * through HandleExceptions, which logs and publishes bus messages, and token outcomes are also
 * published on the bus. The only shared state is the readonly client, bus, activation service and
 * logger.
 */
using Newtonsoft.Json;
using System.Net;
using System.Runtime.CompilerServices;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Core.Clients.Rest;
using Galbemex.Wfm.LanreRix.Core.Clients.Rest.Enums;
using Galbemex.Wfm.LanreRix.Core.Clients.Rest.Exceptions;
using Galbemex.Wfm.LanreRix.Data.Common.ErrorHandling;
using Galbemex.Wfm.LanreRix.Data.Common.Interfaces;
using Galbemex.Wfm.LanreRix.Data.Common.Models;
using Galbemex.Wfm.LanreRix.Data.Messages;
using Galbemex.Wfm.LanreRix.Data.Resources.Activation.DataServices;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Logging;
using Galbemex.Wfm.LanreRix.ServiceLayer.Messages;
using LanguageExt;
using LanguageExt.Common;
using static LanguageExt.Prelude;

namespace Galbemex.Wfm.LanreRix.Data.Common;

/// <summary>
/// Subclasses supply the client, bus, activation service and logger; the verb methods are virtual,
/// so a subclass can replace a whole request flow.
/// </summary>
public abstract class AppHttpClientBase : HttpClientBase
{
    #region Properties, indexers

    /// <summary>
    /// Receives notification messages for validation errors, timeouts, communication failures and
    /// every token refresh outcome.
    /// </summary>
    private readonly IBus _Bus;
    /// <summary>
    /// Used only to trade the caller's refresh token for a new access token after a 401.
    /// </summary>
    private readonly IActivationDataService _ActivationDataService;

    /// <summary>
    /// Returns the client given to the constructor; it is set once and never replaced.
    /// </summary>
    protected override HttpClient HttpClient { get; }

    #endregion Properties, indexers

    #region Constructors, destructors, initializers

    /// <summary>
    /// Each dependency is null-checked here, so the methods below use the fields without further
    /// checks; the logger is passed on to the base class.
    /// </summary>
    protected AppHttpClientBase(HttpClient httpClient, IBus bus, IActivationDataService activationDataService, ILogger logger)
        : base(logger)
    {
        HttpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
        _Bus = bus ?? throw new ArgumentNullException(nameof(bus));
        _ActivationDataService = activationDataService ?? throw new ArgumentNullException(nameof(activationDataService));
    }

    #endregion Constructors, destructors, initializers

    #region Public methods

    /// <summary>
    /// Sends the options' request object as a JSON body, retrying once with a refreshed token if
    /// the first response is 401.
    /// </summary>
    public virtual async Task<Result<T>> PutAsync<T>(string baseUrl, string resourceUrl, IHttpClientOptions options, CancellationToken cancellationToken)
    {
        if (options == null)
        {
            throw new ArgumentNullException(nameof(options));
        }

        // A missing header lookup becomes an empty dictionary, so both the first send and the
        // retry get the same non-null headers.
        Dictionary<string, string> headerLookup = options.HeaderLookup ?? new();

        ByteArrayContent body = GetBodyContent(options.RequestObject, BodyContentTypes.Json);

        Result<HttpResponseMessage> httpResponse = await PutHttpResponseMessageAsync(baseUrl, resourceUrl, body, headerLookup, options.AccessToken, cancellationToken).ConfigureAwait(false);

        // The success branch handles the response; the failure branch routes the exception from
        // sending through HandleExceptions, so it still comes back as a failed Result.
        return await httpResponse.Match(
            async httpResponseMessage =>
            {
                // A successful send that yields no message is treated like an unreachable
                // endpoint.
                if (httpResponseMessage == null)
                {
                    WriteDebug(resourceUrl, null);
                    return new Result<T>(new RestRequestNoResponseException(resourceUrl));
                }

                // Every status other than 401, including 403, 404 and 5xx, goes straight to
                // DeserializeObject without a token refresh.
                if (httpResponseMessage.StatusCode != HttpStatusCode.Unauthorized)
                {
                    WriteDebug(resourceUrl, httpResponseMessage);

                    string responseContent = await ReadHttpResponseContentAsync(httpResponseMessage).ConfigureAwait(false);

                    Result<T> result = DeserializeObject<T>(httpResponseMessage.StatusCode, resourceUrl, responseContent);
                    return result.Match(success => new Result<T>(success), ex => HandleExceptions<T>(resourceUrl, ex));
                }

                // The account GUID is not sent to the token service; it is only put into the bus
                // messages about rejected credentials.
                string accessToken = await GetAccessToken(baseUrl, options.RefreshToken, options.ClientId, options.AccountGuid, options.RoutingId).ConfigureAwait(false);

                // A missing token ends the call with no retry; the original 401 response is what
                // gets logged.
                if (string.IsNullOrWhiteSpace(accessToken))
                {
                    WriteDebug(resourceUrl, httpResponseMessage);
                    return new Result<T>(new RestRequestNoResponseException(resourceUrl));
                }

                // A fresh content instance is built for the retry instead of reusing the one
                // already sent.
                var retryBody = GetBodyContent(options.RequestObject, BodyContentTypes.Json);
                Result<HttpResponseMessage> retryResult = await PutHttpResponseMessageAsync(baseUrl, resourceUrl, retryBody, headerLookup, accessToken, cancellationToken).ConfigureAwait(false);

                // The retry is not checked for 401 again, so a second 401 becomes a validation
                // error through DeserializeObject rather than another refresh.
                return await HandleRetryHttpResponse<T>(resourceUrl, retryResult).ConfigureAwait(false);
            }, exception => Task.FromResult(HandleExceptions<T>(resourceUrl, exception)));
    }

    /// <summary>
    /// Same flow as PutAsync, except that no body is built here: the request object goes to the GET
    /// helper as it is.
    /// </summary>
    public virtual async Task<Result<T>> GetAsync<T>(string baseUrl, string resourceUrl, IHttpClientOptions options, CancellationToken cancellationToken)
    {
        if (options == null)
        {
            throw new ArgumentNullException(nameof(options));
        }

        var headerLookup = options.HeaderLookup ?? new();

        Result<HttpResponseMessage> httpResponse = await GetHttpGetResponseMessageAsync(baseUrl, resourceUrl, cancellationToken, options.RequestObject, options.AccessToken, headerLookup).ConfigureAwait(false);

        return await httpResponse.Match(
            async httpResponseMessage =>
            {
                if (httpResponseMessage == null)
                {
                    WriteDebug(resourceUrl, null);
                    return new Result<T>(new RestRequestNoResponseException(resourceUrl));
                }

                if (httpResponseMessage.StatusCode != HttpStatusCode.Unauthorized)
                {
                    WriteDebug(resourceUrl, httpResponseMessage);

                    string responseContent = await ReadHttpResponseContentAsync(httpResponseMessage).ConfigureAwait(false);

                    Result<T> result = DeserializeObject<T>(httpResponseMessage.StatusCode, resourceUrl, responseContent);
                    return result.Match(success => new Result<T>(success), ex => HandleExceptions<T>(resourceUrl, ex));
                }

                string accessToken = await GetAccessToken(baseUrl, options.RefreshToken, options.ClientId, options.AccountGuid, options.RoutingId).ConfigureAwait(false);

                if (string.IsNullOrWhiteSpace(accessToken))
                {
                    WriteDebug(resourceUrl, httpResponseMessage);
                    return new Result<T>(new RestRequestNoResponseException(resourceUrl));
                }

                // The retry reuses the same header lookup and request object and changes only the
                // access token.
                Result<HttpResponseMessage> retryResult = await GetHttpGetResponseMessageAsync(baseUrl, resourceUrl, cancellationToken, options.RequestObject, accessToken, headerLookup).ConfigureAwait(false);

                return await HandleRetryHttpResponse<T>(resourceUrl, retryResult).ConfigureAwait(false);
            }, exception => Task.FromResult(HandleExceptions<T>(resourceUrl, exception)));
    }

    /// <summary>
    /// Same flow as PutAsync without a body, with one extra bus message when no response arrives.
    /// </summary>
    public virtual async Task<Result<T>> DeleteAsync<T>(string baseUrl, string resourceUrl, IHttpClientOptions options, CancellationToken cancellationToken)
    {
        if (options == null)
        {
            throw new ArgumentNullException(nameof(options));
        }

        Dictionary<string, string> headerLookup = options.HeaderLookup ?? new();

        Result<HttpResponseMessage> httpResponse = await DeleteHttpResponseMessageAsync(baseUrl, resourceUrl, headerLookup, options.AccessToken, cancellationToken).ConfigureAwait(false);

        return await httpResponse.Match(
            async httpResponseMessage =>
            {
                if (httpResponseMessage == null)
                {
                    WriteDebug(resourceUrl, null);
                    // The unreachable message is published only while the token is not cancelled,
                    // so a cancelled call is not reported as an unreachable service.
                    if (!cancellationToken.IsCancellationRequested)
                    {
                        _Bus.Publish(new ServiceUnreachableMessage("Cancellation token cancellation was requested"));
                    }
                    return new Result<T>(new RestRequestNoResponseException(resourceUrl));
                }

                if (httpResponseMessage.StatusCode != HttpStatusCode.Unauthorized)
                {
                    WriteDebug(resourceUrl, httpResponseMessage);

                    string responseContent = await ReadHttpResponseContentAsync(httpResponseMessage).ConfigureAwait(false);

                    Result<T> result = DeserializeObject<T>(httpResponseMessage.StatusCode, resourceUrl, responseContent);
                    return result.Match(success => new Result<T>(success), ex => HandleExceptions<T>(resourceUrl, ex));
                }

                string accessToken = await GetAccessToken(baseUrl, options.RefreshToken, options.ClientId, options.AccountGuid, options.RoutingId).ConfigureAwait(false);

                if (string.IsNullOrWhiteSpace(accessToken))
                {
                    WriteDebug(resourceUrl, httpResponseMessage);
                    return new Result<T>(new RestRequestNoResponseException(resourceUrl));
                }

                Result<HttpResponseMessage> retryResult = await DeleteHttpResponseMessageAsync(baseUrl, resourceUrl, headerLookup, accessToken, cancellationToken).ConfigureAwait(false);

                return await HandleRetryHttpResponse<T>(resourceUrl, retryResult).ConfigureAwait(false);
            }, exception => Task.FromResult(HandleExceptions<T>(resourceUrl, exception)));
    }

    /// <summary>
    /// Same flow as PutAsync, sending the request object as a JSON body through the POST helper.
    /// </summary>
    public virtual async Task<Result<T>> PostAsync<T>(string baseUrl, string resourceUrl, IHttpClientOptions options, CancellationToken cancellationToken)
    {
        if (options == null)
        {
            throw new ArgumentNullException(nameof(options));
        }

        var headerLookup = options.HeaderLookup ?? new();
        ByteArrayContent body = GetBodyContent(options.RequestObject, BodyContentTypes.Json);

        Result<HttpResponseMessage> httpResponse = await PostHttpResponseMessageAsync(baseUrl, resourceUrl, body, headerLookup, options.AccessToken, cancellationToken).ConfigureAwait(false);

        return await httpResponse.Match(
            async httpResponseMessage =>
            {
                if (httpResponseMessage == null)
                {
                    WriteDebug(resourceUrl, null);
                    return new Result<T>(new RestRequestNoResponseException(resourceUrl));
                }

                if (httpResponseMessage.StatusCode != HttpStatusCode.Unauthorized)
                {
                    WriteDebug(resourceUrl, httpResponseMessage);

                    string responseContent = await ReadHttpResponseContentAsync(httpResponseMessage).ConfigureAwait(false);

                    Result<T> result = DeserializeObject<T>(httpResponseMessage.StatusCode, resourceUrl, responseContent);
                    return result.Match(success => new Result<T>(success), ex => HandleExceptions<T>(resourceUrl, ex));
                }

                string accessToken = await GetAccessToken(baseUrl, options.RefreshToken, options.ClientId, options.AccountGuid, options.RoutingId).ConfigureAwait(false);

                if (string.IsNullOrWhiteSpace(accessToken))
                {
                    WriteDebug(resourceUrl, httpResponseMessage);
                    return new Result<T>(new RestRequestNoResponseException(resourceUrl));
                }

                // The body is serialized again for the retry, as in PutAsync, rather than
                // resending the content of the first attempt.
                ByteArrayContent retryBody = GetBodyContent(options.RequestObject, BodyContentTypes.Json);

                Result<HttpResponseMessage> retryResult = await PostHttpResponseMessageAsync(baseUrl, resourceUrl, retryBody, headerLookup, accessToken, cancellationToken).ConfigureAwait(false);

                return await HandleRetryHttpResponse<T>(resourceUrl, retryResult).ConfigureAwait(false);
            }, exception => Task.FromResult(HandleExceptions<T>(resourceUrl, exception)));
    }

    #endregion Public methods

    #region Private methods

    /// <summary>
    /// Handles the response of the single retry just like a first response, minus the 401 check, so
    /// the retry chain stops here.
    /// </summary>
    private async Task<Result<T>> HandleRetryHttpResponse<T>(string resourceUrl, Result<HttpResponseMessage> retryResult)
    {
        return await retryResult.Match(
            async retryValue =>
            {
                if (retryValue == null)
                {
                    // The member name is passed explicitly because the caller attribute would
                    // otherwise record the enclosing method.
                    WriteDebug(resourceUrl, null, "HandleRetryHttpResponse");
                    return new Result<T>(new RestRequestNoResponseException(resourceUrl));
                }

                string responseContent = await ReadHttpResponseContentAsync(retryValue).ConfigureAwait(false);

                Result<T> result = DeserializeObject<T>(retryValue.StatusCode, resourceUrl, responseContent);
                return result.Match(success => new Result<T>(success), ex => HandleExceptions<T>(resourceUrl, ex));
            }, exception => Task.FromResult(HandleExceptions<T>(resourceUrl, exception)));
    }

    /// <summary>
    /// Every case returns the same exception wrapped in a failed Result; the cases differ only in
    /// what is logged and what is published on the bus.
    /// </summary>
    private Result<T> HandleExceptions<T>(string resourceUrl, Exception exception)
    {
        switch (exception)
        {
            // Every 4xx response arrives here, because DeserializeObject wraps 4xx bodies in this
            // exception type.
            case RestRequestValidationErrorException restRequestValidationErrorException:
                {
                    ExceptionDebugWriteLine(resourceUrl, restRequestValidationErrorException);

                    _Bus.Publish(new ValidationErrorMessage(restRequestValidationErrorException));

                    return new Result<T>(restRequestValidationErrorException);
                }
            // Timeouts are published as an unreachable service but are not written to the
            // exception log.
            case RestRequestTimeoutException restRequestTimeoutException:
                {
                    _Bus.Publish(new ServiceUnreachableMessage($"Exception of type \"{nameof(RestRequestTimeoutException)}\" was thrown"));

                    return new Result<T>(restRequestTimeoutException);
                }
            // Cancellations are neither logged nor published, so cancelling a call stays silent.
            case RestRequestOperationCanceledException restRequestOperationCanceledException:
                {
                    return new Result<T>(restRequestOperationCanceledException);
                }
            // Anything else, such as redirection or server error exceptions from
            // DeserializeObject, is logged and published as a communication error.
            default:
                {
                    ExceptionDebugWriteLine(resourceUrl, exception);

                    _Bus.Publish(new CommunicationErrorMessage(exception));

                    return new Result<T>(exception);
                }
        }
    }

    /// <summary>
    /// Reads the whole body into one string before any status-code handling is done.
    /// </summary>
    private async Task<string> ReadHttpResponseContentAsync(HttpResponseMessage response)
    {
        return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
    }

    /// <summary>
    /// Returns the new access token, or null when the token service rejects the refresh with a
    /// validation error; any other failure is rethrown and faults the calling verb's task.
    /// </summary>
    private async Task<string> GetAccessToken(string baseUrl, string refreshToken, string clientId, string accountGuid, string routingId)
    {
        Result<DeviceCodeToken> tokenResult = await _ActivationDataService.GetAccessTokenAsync(baseUrl, refreshToken, clientId, routingId).ConfigureAwait(false);

        // The match turns a validation failure into a null token, so the null check below handles
        // it the same way as an empty service result.
        DeviceCodeToken? deviceCodeToken = tokenResult.Match(
            value => value,
            exception =>
            {
                if (exception is RestRequestValidationErrorException restRequestValidationErrorException)
                {
                    // Both checks run on the same error code; their code sets do not overlap, so
                    // at most one of the two messages is published.
                    if (IsUnauthorizedErrorMessage(restRequestValidationErrorException.Error))
                    {
                        _Bus.Publish(new UnauthorizedAccessMessage(accountGuid));
                    }

                    if (IsForbiddenErrorMessage(restRequestValidationErrorException.Error))
                    {
                        _Bus.Publish(new ForbiddenAccessMessage(accountGuid));
                    }

                    // A null here leads to the NewAccessTokenNotAcquiredMessage published further
                    // down, so a rejected refresh is announced once.
                    return null;
                }

                // Published before the rethrow so listeners learn of the failure even though the
                // exception escapes this method.
                _Bus.Publish(new NewAccessTokenNotAcquiredMessage());

                throw exception;
            });

        _Logger.Debug($"New deviceCodeToken: {deviceCodeToken}");

        if (deviceCodeToken == null)
        {
            _Bus.Publish(new NewAccessTokenNotAcquiredMessage());
            return null;
        }

        string accessToken = deviceCodeToken.AccessToken;
        // The token is not stored here; it is published and used for this one retry, so later
        // calls still send whatever access token their options hold.
        _Bus.Publish(new NewAccessTokenAcquiredMessage(accessToken));
        return accessToken;
    }

    /// <summary>
    /// A null error object or an empty code counts as not unauthorized; a match on "invalid_token"
    /// or "invalid_client" is ordinal and case-sensitive.
    /// </summary>
    private static bool IsUnauthorizedErrorMessage(WebApiError? errorMessage)
    {
        var error = errorMessage?.Code;

        if (string.IsNullOrEmpty(error))
        {
            return false;
        }

        return string.Equals(error, "invalid_token")
            || string.Equals(error, "invalid_client");
    }

    /// <summary>
    /// Only the exact code "unauthorized_user" counts as forbidden, compared ordinally, and null or
    /// empty codes return false.
    /// </summary>
    private static bool IsForbiddenErrorMessage(WebApiError? errorMessage)
    {
        var error = errorMessage?.Code;

        if (string.IsNullOrEmpty(error))
        {
            return false;
        }

        return string.Equals(error, "unauthorized_user");
    }

    /// <summary>
    /// Classifies by the first digit of the decimal status code: 204 gives "204" and a success, 302
    /// a redirection, 404 a validation error, 503 a server error, and anything else, such as 101, a
    /// no-response error.
    /// </summary>
    protected Result<T> DeserializeObject<T>(HttpStatusCode statusCode, string resourceUrl, string responseContent)
    {
        int statusCodeValue = (int)statusCode;
        string statusCodeString = statusCodeValue.ToString();

        if (statusCodeString.StartsWith("2"))
        {
            T? value;

            // An empty or whitespace body on a 2xx, for example a 204, yields default(T) instead
            // of a parse attempt.
            if (string.IsNullOrWhiteSpace(responseContent))
            {
                value = default;
            }
            else if (typeof(T) == typeof(string))
            {
                // A string target gets the raw body, so it does not have to be a quoted JSON
                // string.
                value = (T)Convert.ChangeType(responseContent, typeof(T));
            }
            else
            {
                value = JsonConvert.DeserializeObject<T>(responseContent);
            }

            // The cast uses Result's implicit conversion from a value, which makes a successful
            // Result.
            return (Result<T>)value;
        }

        if (statusCodeString.StartsWith("3"))
        {
            return new Result<T>(new RestRequestRedirectionException(resourceUrl, statusCode));
        }

        if (statusCodeString.StartsWith("4"))
        {
            WebApiError? errorResponse;

            try
            {
                // The error body is expected to hold an ErrorResponse; when the parsed object is
                // null, errorResponse is null and the exception carries no error details.
                errorResponse = JsonConvert.DeserializeObject<ErrorResponse>(responseContent)?.Error;
            }
            catch (Exception exception)
            {
                // A body that cannot be parsed becomes a plain RestRequestException instead of a
                // validation error.
                return new Result<T>(new RestRequestException(resourceUrl, exception));
            }

            return new Result<T>(new RestRequestValidationErrorException(resourceUrl, statusCode, errorResponse));
        }

        if (statusCodeString.StartsWith("5"))
        {
            // The raw body is kept on the server error exception, since 5xx bodies are not parsed.
            return new Result<T>(new RestRequestServerErrorException(resourceUrl, statusCode, responseContent));
        }

        return new Result<T>(new RestRequestNoResponseException(resourceUrl));
    }

    /// <summary>
    /// Logs the status name and URL separated by a tab, writing "NaN" in place of the status when
    /// no response exists; the member name defaults to the caller's method name.
    /// </summary>
    private void WriteDebug(string resourceUrl, HttpResponseMessage? httpResponseMessage, [CallerMemberName] string memberName = "")
    {
        string statusCode = httpResponseMessage?.StatusCode.ToString() ?? "NaN";

        _Logger.Debug($"{statusCode}\t{resourceUrl}", memberName);
    }

    /// <summary>
    /// Writes the exception with the resource URL as its message, tagged with the calling method's
    /// name.
    /// </summary>
    private void ExceptionDebugWriteLine(string resourceUrl, Exception exception, [CallerMemberName] string memberName = "")
    {
        _Logger.Exception(exception, $"Exception resource: {resourceUrl}", memberName);
    }

    #endregion Private methods
}
