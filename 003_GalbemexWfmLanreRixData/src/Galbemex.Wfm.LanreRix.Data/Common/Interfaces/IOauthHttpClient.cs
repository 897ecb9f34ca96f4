using LanguageExt.Common;

namespace Galbemex.Wfm.LanreRix.Data.Common.Interfaces;

/// <summary>
/// HttpClient for performing requests to endpoints which does not require tokens
/// </summary>
public interface IOauthHttpClient
{
    /// <summary>
    /// Takes body, headers and routingId as arguments and has no token fields, unlike
    /// IHttpClientOptions.
    /// </summary>
    public Task<Result<T?>> PostAsync<T>(string baseUrl, string resourceUrl, object? requestObject, Dictionary<string, string> headerLookup, string routingId, CancellationToken cancellationToken);
}
