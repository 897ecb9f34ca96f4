/*
 * Checks whether the web API answers, and baseUrl defaults to null.
 */
using System.Threading.Tasks;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Ping.DataService.V1;

public interface IPingDataService
{
    Task<bool> PingWebApiAsync(string? baseUrl = null);
}
