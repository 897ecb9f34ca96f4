/*
 * Wraps the base HTTP client for cloud access: each of the four verb overrides adds the routing id
 * from the options as a request header, then leaves the request itself to the base class. The
 * header name is shared with the OAuth client, which sets the same header on its own copy of the
 * headers.
 */
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Data.Common.Interfaces;
using Galbemex.Wfm.LanreRix.Data.Resources.Activation.DataServices;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Logging;
using LanguageExt.Common;

namespace Galbemex.Wfm.LanreRix.Data.Common;

/// <summary>
/// Http client for the web API reached through the cloud, which routes each request by the account's routing id.
/// </summary>
public sealed class CloudAppHttpClient : AppHttpClientBase, IAppHttpClient
{
    internal const string RoutingIdHeader = "gma-routing-id";

    public CloudAppHttpClient(HttpClient httpClient, IBus bus, IActivationDataService activationDataService, ILogger logger)
        : base(httpClient, bus, activationDataService, logger)
    {
    }

    public override Task<Result<T>> GetAsync<T>(string baseUrl, string resourceUrl, IHttpClientOptions options, CancellationToken cancellationToken)
    {
        return base.GetAsync<T>(baseUrl, resourceUrl, AddRoutingId(options), cancellationToken);
    }

    public override Task<Result<T>> PostAsync<T>(string baseUrl, string resourceUrl, IHttpClientOptions options, CancellationToken cancellationToken)
    {
        return base.PostAsync<T>(baseUrl, resourceUrl, AddRoutingId(options), cancellationToken);
    }

    public override Task<Result<T>> PutAsync<T>(string baseUrl, string resourceUrl, IHttpClientOptions options, CancellationToken cancellationToken)
    {
        return base.PutAsync<T>(baseUrl, resourceUrl, AddRoutingId(options), cancellationToken);
    }

    public override Task<Result<T>> DeleteAsync<T>(string baseUrl, string resourceUrl, IHttpClientOptions options, CancellationToken cancellationToken)
    {
        return base.DeleteAsync<T>(baseUrl, resourceUrl, AddRoutingId(options), cancellationToken);
    }

    private static IHttpClientOptions AddRoutingId(IHttpClientOptions options)
    {
        // Null options or an empty routing id leave the options untouched and add no header.
        if (!string.IsNullOrEmpty(options?.RoutingId))
        {
            // Writes into the caller's options, so the header stays there afterwards; the indexer
            // overwrites an earlier value rather than adding a duplicate.
            options.HeaderLookup[RoutingIdHeader] = options.RoutingId;
        }

        return options;
    }
}
