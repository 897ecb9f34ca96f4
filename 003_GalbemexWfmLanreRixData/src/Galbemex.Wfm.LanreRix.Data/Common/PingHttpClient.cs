/*
 * Checks whether a web API answers by sending a GET to api/v1/ping under the given base URL. It
 * reports only whether the response status is a success code.
 */
using Galbemex.Wfm.LanreRix.Core.Clients.Rest;
using Galbemex.Wfm.LanreRix.Data.Common.Interfaces;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Logging;
using LanguageExt.Common;

namespace Galbemex.Wfm.LanreRix.Data.Common;

/// <summary>
/// Asks the web API whether it answers: any success status counts, anything else (no answer included) does not.
/// </summary>
public sealed class PingHttpClient : HttpClientBase, IPingHttpClient
{
    protected override HttpClient HttpClient { get; }

    public PingHttpClient(HttpClient httpClient, ILogger logger)
        : base(logger)
    {
        HttpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
    }

    public async Task<bool> Ping(string baseUrl)
    {
        Result<HttpResponseMessage> response = await GetHttpGetResponseMessageAsync(baseUrl, "api/v1/ping", CancellationToken.None, null, null, new()).ConfigureAwait(false);

        return response.Match(
            httpResponseMessage =>
            {
                // The response is disposed once its status has been read. A failed result from the
                // base call, such as a connection error, maps to false instead of throwing.
                using (httpResponseMessage)
                {
                    return httpResponseMessage.IsSuccessStatusCode;
                }
            },
            _ => false);
    }
}
