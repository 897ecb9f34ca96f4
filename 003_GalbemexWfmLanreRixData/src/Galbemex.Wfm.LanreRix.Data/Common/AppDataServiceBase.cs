namespace Galbemex.Wfm.LanreRix.Data.Common {
    using LanguageExt.Common;
    using Messages;
    using Models;
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using ServiceLayer.Logic.Connection;
    using Galbemex.Wfm.Gat.MessageBus;
    using Galbemex.Wfm.LanreRix.Data.Common.Factories;
    using Galbemex.Wfm.LanreRix.Data.Common.Interfaces;
    using Galbemex.Wfm.LanreRix.ServiceLayer.Data.Authentication;

    /// <summary>
    /// The abstract base class for data services enabling http communication, authentication etc.
    /// </summary>
    public abstract class AppDataServiceBase {
        /// <summary>
        /// Connection service run that indicates network connection status.
        /// </summary>
        private readonly IConnectionService _ConnectionService;

        /// <summary>
        /// Wrapper for http communication
        /// </summary>
        private readonly IAppHttpClient _RestClient;

        /// <summary>
        /// Instance of the message bus
        /// </summary>
        private readonly IBus _Bus;

        /// <summary>
        /// Data service configuration
        /// </summary>
        protected readonly IDataServiceConfiguration _Configuration;

        /// <summary>
        /// Handler for tokens and authentication related information
        /// </summary>
        private readonly ITokenHandler _TokenHandler;

        /// <summary>
        /// Constructor for the service.
        /// </summary>
        /// <param name="dataServiceFactory">Factory containing all essential components for data services</param>
        protected AppDataServiceBase(IAppDataServiceFactory dataServiceFactory) {
            // Values are taken from the factory as they are, with no null checks; a null factory
            // throws here.
            _ConnectionService = dataServiceFactory.ConnectionService;
            _Bus = dataServiceFactory.Bus;
            _RestClient = dataServiceFactory.RestClient;
            _Configuration = dataServiceFactory.Configuration;
            _TokenHandler = dataServiceFactory.TokenHandler;
        }

        /// <summary>
        /// General method to perform a Get http call to the backend.
        /// </summary>
        /// <typeparam name="T">The type of entity to be returned</typeparam>
        /// <param name="resourceUrl">The parameterized url for the service call</param>
        /// <param name="cancellationToken">Cancellation token to be used for the call</param>
        /// <param name="queryStringObject">The optional query string object</param>
        /// <param name="executeOnUnreachableService">Specifies whether to execute on unreachable service</param>
        /// <returns>A task with the Result object from the request</returns>
        protected Task<Result<T>> GetAsync<T>(string resourceUrl, CancellationToken cancellationToken, object queryStringObject = null, bool executeOnUnreachableService = false, object queryParameters = null, object jsonRequestObject = null) {
            // The three optional objects collapse to one: the first non-null of queryStringObject,
            // queryParameters and jsonRequestObject, and the others are dropped. The configured
            // base URL is used and the call is never anonymous.
            return this.GetAsync<T>(_Configuration.BaseUrl, resourceUrl, cancellationToken, queryStringObject ?? queryParameters ?? jsonRequestObject, executeOnUnreachableService);
        }

        /// <summary>
        /// General method to perform a Get http call to the backend.
        /// </summary>
        /// <typeparam name="T">The type of entity to be returned</typeparam>
        /// <param name="baseUrl">The base url for the service call</param>
        /// <param name="resourceUrl">The parameterized url for the service call</param>
        /// <param name="cancellationToken">Cancellation token to be used for the call</param>
        /// <param name="queryStringObject">The optional query string object</param>
        /// <param name="executeOnUnreachableService">Specifies whether to execute on unreachable service</param>
        /// <returns>A task with the Result object from the request</returns>
        protected async Task<Result<T>> GetAsync<T>(string baseUrl, string resourceUrl, CancellationToken cancellationToken, object queryStringObject = null, bool executeOnUnreachableService = false, bool anonymous = false) {
            // Must come before the base URL check. With no base URL and no account the call
            // returns default(Result<T>) instead of throwing. Only a null or empty URL takes this
            // path; a URL of spaces still throws below.
            if (string.IsNullOrEmpty(baseUrl) && !_TokenHandler.HasAccount) {
                return default;
            }
            if (string.IsNullOrWhiteSpace(baseUrl)) {
                throw new ArgumentNullException(nameof(baseUrl));
            }
            if (string.IsNullOrWhiteSpace(resourceUrl)) {
                throw new ArgumentNullException(nameof(resourceUrl));
            }

            // The connection state is published on every call, before deciding whether to send, so
            // listeners hear it even when nothing is sent.
            var hasInternet = _ConnectionService.HasInternetConnection;
            _Bus.Publish(new InternetConnectionStateMessage(hasInternet));

            // executeOnUnreachableService lets a call through while the service is marked
            // unreachable, but never without an internet connection.
            var isServiceUnreachable = _ConnectionService.IsServiceUnreachable && !executeOnUnreachableService;
            if (!hasInternet || isServiceUnreachable) {
                // Returns default(Result<T>) with no request and no exception, unlike the wrapped
                // default(T) that POST, PUT and DELETE return.
                return default;
            }
 
            // Anonymous calls carry no access or refresh token.
            var httpClientOptions = await this.GetHttpClientOptions(queryStringObject, anonymous).ConfigureAwait(false);
            return await _RestClient.GetAsync<T>(baseUrl, resourceUrl, httpClientOptions, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// General method to perform a Get http call to the backend returning the http request as a string
        /// </summary>
        /// <param name="resourceUrl">The parameterized url for the service call</param>
        /// <param name="cancellationToken">Cancellation token to be used for the call</param>
        /// <param name="queryStringObject">The optional query string object</param>
        /// <param name="executeOnUnreachableService">Specifies whether to execute on unreachable service</param>
        /// <returns>A task with the Result object from the request</returns>
        protected Task<Result<string>> GetAsync(string resourceUrl, CancellationToken cancellationToken, object queryStringObject = null, bool executeOnUnreachableService = false) {
            // Resolves to the generic overload with T as string, so the body comes back as raw
            // text.
            return this.GetAsync<string>(resourceUrl, cancellationToken, queryStringObject, executeOnUnreachableService);
        }

        /// <summary>
        /// General method to execute a POST backoffice request
        /// </summary>
        /// <param name="resourceUrl">The resource URL.</param>
        /// <param name="cancellationToken">The cancellation Token</param>
        /// <param name="postObject">The object to post</param>
        /// <param name="executeOnUnreachableService">Specifies whether to execute on unreachable service</param>
        /// <typeparam name="T">The expected return type.</typeparam>
        /// <returns>Http request response object</returns>
        protected async Task<Result<T>> PostAsync<T>(string resourceUrl, CancellationToken cancellationToken, object postObject = null, bool executeOnUnreachableService = false) {
            // Checked before the connection state is published, so a blank URL throws without any
            // bus message.
            if (string.IsNullOrWhiteSpace(resourceUrl)) {
                throw new ArgumentNullException(nameof(resourceUrl));
            }

            var hasInternet = _ConnectionService.HasInternetConnection;
            _Bus.Publish(new InternetConnectionStateMessage(hasInternet));

            var isServiceUnreachable = _ConnectionService.IsServiceUnreachable && !executeOnUnreachableService;
            if (!hasInternet || isServiceUnreachable) {
                // default(T) converts to a successful Result holding null or 0, so an offline skip
                // looks like a success with an empty value.
                return await Task.FromResult(default(T));
            }

            var httpClientOptions = await this.GetHttpClientOptions(postObject).ConfigureAwait(false);
            // POST always goes to the configured base URL and always sends the tokens.
            return await _RestClient.PostAsync<T>(_Configuration.BaseUrl, resourceUrl, httpClientOptions, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// General method to execute a POST backoffice request
        /// </summary>
        /// <param name="resourceUrl">The resource URL.</param>
        /// <param name="cancellationToken">The cancellation Token</param>
        /// <param name="postObject">The object to post</param>
        /// <param name="executeOnUnreachableService">Specifies whether to execute on unreachable service</param>
        /// <returns>Result<string>JsonResult object</returns>
        protected Task<Result<string>> PostAsync(string resourceUrl, CancellationToken cancellationToken, object postObject = null, bool executeOnUnreachableService = false) {
            return this.PostAsync<string>(resourceUrl, cancellationToken, postObject, executeOnUnreachableService);
        }

        /// <summary>
        /// General method to execute a DELETE backoffice request
        /// </summary>
        /// <param name="resourceUrl">The resource URL.</param>
        /// <param name="cancellationToken">The cancellation Token</param>
        /// <param name="postObject">The object to post</param>
        /// <param name="executeOnUnreachableService">Specifies whether to execute on unreachable service</param>
        /// <typeparam name="T">The expected return type.</typeparam>
        /// <returns>Http request response object</returns>
        protected async Task<Result<T>> DeleteAsync<T>(string resourceUrl, CancellationToken cancellationToken, object postObject = null, bool executeOnUnreachableService = false, bool isAnonymous = false) {
            if (string.IsNullOrWhiteSpace(resourceUrl)) {
                throw new ArgumentNullException(nameof(resourceUrl));
            }

            var hasInternet = _ConnectionService.HasInternetConnection;
            _Bus.Publish(new InternetConnectionStateMessage(hasInternet));

            var isServiceUnreachable = _ConnectionService.IsServiceUnreachable && !executeOnUnreachableService;
            if (!hasInternet || isServiceUnreachable) {
                return await Task.FromResult(default(T));
            }

            // isAnonymous drops the tokens for this call.
            var httpClientOptions = await this.GetHttpClientOptions(postObject, isAnonymous).ConfigureAwait(false);
            return await _RestClient.DeleteAsync<T>(_Configuration.BaseUrl, resourceUrl, httpClientOptions, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// General method to execute a DELETE backoffice request.
        /// </summary>
        /// <param name="resourceUrl">The resource URL.</param>
        /// <param name="cancellationToken">The cancellation Token</param>
        /// <param name="postObject">The object to post</param>
        /// <param name="executeOnUnreachableService">Specifies whether to execute on unreachable service</param>
        /// <returns>Result<string>JsonResult object</returns>
        protected Task<Result<string>> DeleteAsync(string resourceUrl, CancellationToken cancellationToken, object postObject, bool executeOnUnreachableService = false) {
            // This overload does not pass isAnonymous, so it always sends the tokens.
            return this.DeleteAsync<string>(resourceUrl, cancellationToken, postObject, executeOnUnreachableService);
        }

        /// <summary>
        /// General method to execute a PUT backoffice request.
        /// </summary>
        /// <param name="resourceUrl">The resource URL.</param>
        /// <param name="cancellationToken">The cancellation Token</param>
        /// <param name="postObject">The object to post</param>
        /// <param name="executeOnUnreachableService">Specifies whether to execute on unreachable service</param>
        /// <typeparam name="T">The expected return type.</typeparam>
        /// <returns>Http request response object</returns>
        protected async Task<Result<T>> PutAsync<T>(string resourceUrl, CancellationToken cancellationToken, object postObject, bool executeOnUnreachableService = false) {
            if (string.IsNullOrWhiteSpace(resourceUrl)) {
                throw new ArgumentNullException(nameof(resourceUrl));
            }

            bool hasInternet = _ConnectionService.HasInternetConnection;
            _Bus.Publish(new InternetConnectionStateMessage(hasInternet));

            var isServiceUnreachable = _ConnectionService.IsServiceUnreachable && !executeOnUnreachableService;
            if (!hasInternet || isServiceUnreachable) {
                return await Task.FromResult(default(T));
            }

            var httpClientOptions = await this.GetHttpClientOptions(postObject).ConfigureAwait(false);
            return await _RestClient.PutAsync<T>(_Configuration.BaseUrl, resourceUrl, httpClientOptions, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns the http client options for http calls.
        /// </summary>
        /// <param name="bodyItem">The query body item for post requests</param>
        /// <returns>A task returning the options</returns>
        private async Task<HttpClientOptions> GetHttpClientOptions(object bodyItem, bool anonymous = false) {
            // The refresh token is fetched only when not anonymous; the account guid is set in
            // both cases.
            var httpClientOptions = new HttpClientOptions {
                RequestObject = bodyItem,
                RoutingId = _Configuration.RoutingId,
                ClientId = _Configuration.ClientId,
                AccessToken = anonymous ? null : _TokenHandler.GetAccessToken(),
                RefreshToken = anonymous ? null : await _TokenHandler.GetRefreshTokenAsync().ConfigureAwait(false),
                AccountGuid = _TokenHandler.AccountGuid
            };
            // Every request's options carry the app version header.
            httpClientOptions.HeaderLookup.Add("gma-app-version", _Configuration.AppVersion);

            return httpClientOptions;
        }
    }
}
