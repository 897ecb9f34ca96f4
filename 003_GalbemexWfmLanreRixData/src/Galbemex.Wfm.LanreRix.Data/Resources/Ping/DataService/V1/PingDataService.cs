/*
 * Checks whether the web API answers by passing a URL to the injected ping client. When no URL is
 * given, it uses the configured base URL.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Attributes;
using Galbemex.Wfm.LanreRix.Data.Common.Interfaces;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Ping.DataService.V1;

[ServiceLayerDataService]
public sealed class PingDataService : IPingDataService
{
    private readonly IPingHttpClient _PingClient;
    private readonly IDataServiceConfiguration _Configuration;

    public PingDataService(IPingHttpClient pingClient, IDataServiceConfiguration configuration)
    {
        // Both dependencies are required, so a null fails when the object is built rather than on
        // the first ping.
        _PingClient = pingClient ?? throw new ArgumentNullException(nameof(pingClient));
        _Configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
    }

    public Task<bool> PingWebApiAsync(string baseUrl)
    {
        return _PingClient.Ping(baseUrl ?? _Configuration.BaseUrl);
    }
}
