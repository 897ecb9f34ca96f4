/*
 * Exercises the on-premise HTTP client against an in-memory message handler that records every
 * request with its body and answers through the swappable _Respond function. Each test sets
 * _Respond, builds a fresh client with CreateClient, sends one call, then inspects _Requests and
 * the messages the bus delivered into _Published. The same handler serves both the app client and
 * the OAuth client inside the activation service, so a token refresh shows up in _Requests between
 * the original call and its retry. The last test wraps the client in a real bank-list data service
 * to check the connection check in front of it.
 */
using System.Net;
using System.Text;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Core.Clients.Rest.Exceptions;
using Galbemex.Wfm.LanreRix.Data.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;
using Galbemex.Wfm.LanreRix.Data.Common.Interfaces;
using Galbemex.Wfm.LanreRix.Data.Common.Models;
using Galbemex.Wfm.LanreRix.Data.Messages;
using Galbemex.Wfm.LanreRix.Data.Resources.Activation.DataServices;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.Data.Authentication;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Connection;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Logging;
using Galbemex.Wfm.LanreRix.ServiceLayer.Messages;
using BankListDataService = Galbemex.Wfm.LanreRix.Data.Resources.BankList.DataServices.V2._1.BankListDataService;

namespace LanreRix.Tests.Data;

/// <summary>
/// The app's HTTP client (AppHttpClientBase, with the OAuth client for refreshes) against a local message handler.
/// </summary>
public class AppHttpClientTests
{
    /// <summary>
    /// The first test passes a route with a leading slash and expects a single slash between this
    /// base and the route in the sent URI.
    /// </summary>
    private const string BaseUrl = "http://server/";

    /// <summary>
    /// Every request the handler sees, in send order, with its body read as a string (empty when
    /// there is no content); tests index into it to check call order and bodies.
    /// </summary>
    private readonly List<(HttpRequestMessage Request, string Body)> _Requests = new();
    private readonly List<object> _Published = new();
    private readonly Bus _Bus = new();
    /// <summary>
    /// The default reply is a bare 200 with no content. The handler reads this field at each send,
    /// so a test may replace it before or after CreateClient.
    /// </summary>
    private Func<HttpRequestMessage, HttpResponseMessage> _Respond = _ => new HttpResponseMessage(HttpStatusCode.OK);

    public AppHttpClientTests()
    {
        // The tests rely on this one subscription receiving messages of every type, such as
        // NewAccessTokenAcquiredMessage, ValidationErrorMessage and
        // InternetConnectionStateMessage.
        _Bus.Subscribe<object>(message => _Published.Add(message));
    }

    private OnPremiseAppHttpClient CreateClient()
    {
        var handler = new Handler(async request =>
        {
            // Records the request before the reply is produced, so a call whose 401 leads to a
            // refresh appears ahead of the token request in _Requests.
            _Requests.Add((request, request.Content is null ? "" : await request.Content.ReadAsStringAsync()));
            return _Respond(request);
        });
        // Both HttpClient instances share one handler, so the OAuth token request goes through the
        // same recording and _Respond function as ordinary calls.
        var activation = new ActivationDataService(new OnPremiseOauthHttpClient(new HttpClient(handler), new NullLogger()), new DeviceMetadataFactory());
        return new OnPremiseAppHttpClient(new HttpClient(handler), _Bus, activation, new NullLogger());
    }

    /// <summary>
    /// Builds a reply with a UTF-8 text body; the error tests feed JSON, HTML and plain text
    /// through it.
    /// </summary>
    private static HttpResponseMessage Reply(HttpStatusCode status, string body) => new(status) { Content = new StringContent(body, Encoding.UTF8) };

    private static HttpClientOptions Options(object? requestObject = null)
    {
        // The access token "old" should be sent as the Bearer value of the first request, and the
        // refresh token "refresh" must reach the token request body after a 401. The
        // gma-app-version entry is expected back as a request header.
        var options = new HttpClientOptions { RequestObject = requestObject, AccessToken = "old", RefreshToken = "refresh", ClientId = "client", AccountGuid = "account" };
        options.HeaderLookup.Add("gma-app-version", "1.2.3");
        return options;
    }

    [Fact]
    public async Task Get_sends_route_query_token_and_headers_and_reads_the_json()
    {
        _Respond = _ => Reply(HttpStatusCode.OK, "{\"key\":\"k1\",\"start\":{\"dateTime\":\"2024-03-01T08:00:00\"}}");

        var result = await CreateClient().GetAsync<Galbemex.Wfm.LanreRix.Data.Common.Entities.V2.EventEntity>(
            BaseUrl, "/api/v2/calendar/events", Options(new { start = new DateTime(2024, 3, 1), types = 9, missing = (string?)null }), CancellationToken.None);

        // Match unwraps the result: success gives the parsed entity and failure rethrows, so a
        // failed call fails the test with its own exception.
        Assert.Equal(new DateTime(2024, 3, 1, 8, 0, 0), result.Match(e => e.Start.DateTime, e => throw e));
        var request = Assert.Single(_Requests).Request;
        // The anonymous request object becomes the query string. Its properties appear in
        // declaration order, the DateTime is in ISO form with each colon percent-encoded as %3A,
        // and the null property is dropped, giving start=2024-03-01T00%3A00%3A00&types=9.
        Assert.Equal("http://server/api/v2/calendar/events?start=2024-03-01T00%3A00%3A00&types=9", request.RequestUri!.AbsoluteUri);
        Assert.Equal("Bearer old", request.Headers.Authorization!.ToString());
        Assert.Equal("1.2.3", request.Headers.GetValues("gma-app-version").Single());
    }

    [Fact]
    public async Task Post_sends_the_object_as_json_and_an_empty_reply_gives_the_default()
    {
        _Respond = _ => new HttpResponseMessage(HttpStatusCode.OK);

        // Posts a string array; the expected body shows it is serialized as a JSON array in the
        // request content.
        var result = await CreateClient().PostAsync<string>(BaseUrl, "api/v1/requests/markasread", Options(new[] { "a", "b" }), CancellationToken.None);

        Assert.True(result.IsSuccess);
        // A 200 with no content still counts as success and yields default(string), which is null.
        Assert.Null(result.Match(value => value, e => throw e));
        var (request, body) = Assert.Single(_Requests);
        Assert.Equal(HttpMethod.Post, request.Method);
        Assert.Equal("[\"a\",\"b\"]", body);
        Assert.Equal("application/json", request.Content!.Headers.ContentType!.MediaType);
    }

    [Fact]
    public async Task Unauthorized_refreshes_the_token_and_retries_once()
    {
        // Routes by path: the token endpoint hands out "new", a call carrying "new" succeeds with
        // true, and everything else, including the first call with "old", gets 401.
        _Respond = request => request.RequestUri!.AbsolutePath switch
        {
            "/api/v1/oauth2/token" => Reply(HttpStatusCode.OK, "{\"access_token\":\"new\"}"),
            _ when request.Headers.Authorization?.Parameter == "new" => Reply(HttpStatusCode.OK, "true"),
            _ => new HttpResponseMessage(HttpStatusCode.Unauthorized)
        };

        var result = await CreateClient().GetAsync<bool>(BaseUrl, "api/v1/requests/hasunread", Options(), CancellationToken.None);

        Assert.True(result.Match(value => value, e => throw e));
        // Expected order: the original GET with "old", the token POST with no Authorization header
        // (hence nothing after the space), then exactly one retry with "new".
        Assert.Equal(new[] { "GET old", "POST ", "GET new" }, _Requests.Select(r => $"{r.Request.Method} {r.Request.Headers.Authorization?.Parameter}"));
        Assert.Contains("\"refresh_token\":\"refresh\"", _Requests[1].Body);
        // The new access token must be published on the bus exactly once.
        Assert.Equal("new", _Published.OfType<NewAccessTokenAcquiredMessage>().Single().AccessToken);
    }

    [Theory]
    [InlineData(HttpStatusCode.BadRequest, "{\"error\":{\"code\":\"overlap\"}}", typeof(RestRequestValidationErrorException), typeof(ValidationErrorMessage))]
    [InlineData(HttpStatusCode.NotFound, "<html>not found</html>", typeof(RestRequestException), typeof(CommunicationErrorMessage))]
    [InlineData(HttpStatusCode.InternalServerError, "boom", typeof(RestRequestServerErrorException), typeof(CommunicationErrorMessage))]
    public async Task Error_replies_fail_the_result_and_are_published(HttpStatusCode status, string body, Type exceptionType, Type messageType)
    {
        _Respond = _ => Reply(status, body);

        // Uses DELETE. Each row pairs a status and body with the exception the result must hold
        // and the message type that must be published exactly once. A 400 with a JSON error body
        // gives a validation error carrying its code, while a 404 with HTML and a 500 with plain
        // text give communication errors.
        var result = await CreateClient().DeleteAsync<bool>(BaseUrl, "api/v1/extra/selfservices/1", Options(), CancellationToken.None);

        // Turns the result into its exception, or null on success, so Assert.IsType also fails on
        // an unexpected success.
        var exception = result.Match<Exception?>(_ => null, e => e);
        Assert.IsType(exceptionType, exception);
        Assert.Single(_Published, m => m.GetType() == messageType);
        if (exception is RestRequestValidationErrorException validation)
        {
            Assert.Equal("overlap", validation.Error!.Code);
        }
    }

    [Theory]
    [InlineData(true, false, 1)]
    [InlineData(false, false, 0)]
    [InlineData(true, true, 0)]
    public async Task A_data_service_calls_only_with_a_connection_and_a_reachable_service(bool hasInternet, bool unreachable, int calls)
    {
        // Row meanings: with internet and a reachable service one request is sent; without
        // internet, or with the service flagged unreachable, none is sent.
        _Respond = _ => Reply(HttpStatusCode.OK, "[{\"key\":\"b1\",\"name\":\"Avspasering\"}]");
        var dataService = new BankListDataService(new DataServiceFactory(CreateClient(), _Bus, new Connection(hasInternet, unreachable)));

        var result = await dataService.GetBankListAsync(CancellationToken.None);

        Assert.Equal(calls, _Requests.Count);
        // In every row exactly one connection-state message is published, and its HasConnection
        // mirrors hasInternet even when no request goes out.
        Assert.Equal(hasInternet, _Published.OfType<InternetConnectionStateMessage>().Single().HasConnection);
        if (calls > 0)
        {
            Assert.Equal("Avspasering", result.Match(banks => banks.Single().Name, e => throw e));
            Assert.Equal("http://server/api/v2.1/banks", _Requests[0].Request.RequestUri!.AbsoluteUri);
            // The Bearer value comes from the factory's GetAccessToken rather than from test
            // options, so the data service builds its own options. The expected URI shows the
            // route joined to a base URL that has no trailing slash.
            Assert.Equal("Bearer token", _Requests[0].Request.Headers.Authorization!.ToString());
        }
    }

    /// <summary>
    /// Hands every send to the supplied function; the cancellation token is not passed on.
    /// </summary>
    private sealed class Handler(Func<HttpRequestMessage, Task<HttpResponseMessage>> respond) : HttpMessageHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) => respond(request);
    }

    /// <summary>
    /// Discards every log call, so the clients can log without output.
    /// </summary>
    private sealed class NullLogger : ILogger
    {
        public void Info(string message, string memberName = "") { }
        public void Debug(string message, string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0) { }
        public void Debug(ServiceUnreachableMessage message) { }
        public void Error(string message, string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0) { }
        public void Exception(Exception exception, string description, string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0) { }
    }

    private sealed class DeviceMetadataFactory : IDeviceMetadataFactory
    {
        public DeviceMetadata Create() => new() { Model = "Test" };
    }

    /// <summary>
    /// A positional record whose two constructor parameters supply the connection flags the data
    /// service reads.
    /// </summary>
    private sealed record Connection(bool HasInternetConnection, bool IsServiceUnreachable) : IConnectionService;

    /// <summary>
    /// One object serves as the factory, its configuration and its token handler by returning
    /// itself from Configuration and TokenHandler. AppStates is null, so the bank-list call here
    /// runs without app states.
    /// </summary>
    private sealed class DataServiceFactory(IAppHttpClient restClient, IBus bus, IConnectionService connectionService) : IAppDataServiceFactory, IDataServiceConfiguration, ITokenHandler
    {
        public IDataServiceConfiguration Configuration => this;
        public IAppHttpClient RestClient => restClient;
        public ITokenHandler TokenHandler => this;
        public IConnectionService ConnectionService => connectionService;
        public IBus Bus => bus;
        public IAppStates AppStates => null!;
        public string BaseUrl => BaseUrlValue;
        public string AppVersion => "1.2.3";
        public string RoutingId => "";
        public string ClientId => "client";
        public string AccountGuid => "account";
        public bool HasAccount => true;
        public Task<string> GetRefreshTokenAsync() => Task.FromResult("refresh");
        public Task<string> GetRefreshTokenAsync(string accountGuid) => Task.FromResult("refresh");
        public void SaveRefreshToken(string refreshToken) { }
        public string GetAccessToken() => "token";
        private static string BaseUrlValue => "http://server";
    }
}
