using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Logging;
using LanguageExt.Common;

namespace Galbemex.Wfm.LanreRix.Data.Common;

/// <summary>
/// Http client for the OAuth endpoints reached through the cloud, which routes each request by the routing id.
/// </summary>
public sealed class CloudOauthHttpClient : OnPremiseOauthHttpClient
{
    public CloudOauthHttpClient(HttpClient httpClient, ILogger logger)
        : base(httpClient, logger)
    {
    }

    public override Task<Result<T?>> PostAsync<T>(string baseUrl, string resourceUrl, object? requestObject, Dictionary<string, string> headerLookup, string routingId, CancellationToken cancellationToken)
        where T : default
    {
        // The headers are copied so the caller's dictionary is left unchanged, and a null lookup
        // becomes empty. An empty routing id adds no header.
        var headers = new Dictionary<string, string>(headerLookup ?? new());
        if (!string.IsNullOrEmpty(routingId))
        {
            headers[CloudAppHttpClient.RoutingIdHeader] = routingId;
        }

        return base.PostAsync<T>(baseUrl, resourceUrl, requestObject, headers, routingId, cancellationToken);
    }
}
