/*
 * Reports every ping as successful without contacting a server and ignores baseUrl. It serves both
 * ping service interfaces.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Attributes;
using Galbemex.Wfm.LanreRix.Data.Resources.Ping.DataService.V1;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Ping.DataService.Demo;

[DemoDataService]
public sealed class PingDataService : IPingDataService, V1.IPingDataService
{
    public Task<bool> PingWebApiAsync(string baseUrl = null)
    {
        return Task.FromResult(true);
    }
}
