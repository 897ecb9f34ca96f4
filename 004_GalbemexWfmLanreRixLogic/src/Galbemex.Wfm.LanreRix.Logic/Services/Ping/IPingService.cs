/*
 * Pings a web API at a base URL and returns a bool.
 */
using System.Threading.Tasks;

namespace Galbemex.Wfm.LanreRix.Logic.Services.Ping;

public interface IPingService
{
    Task<bool> PingWebApiAsync(string baseUrl);
}
