/*
 * Contract for account presence, asynchronous refresh-token lookup by current or given account,
 * refresh-token saving and synchronous access-token retrieval.
 */
using System.Threading.Tasks;

namespace Galbemex.Wfm.LanreRix.ServiceLayer.Data.Authentication;

public interface ITokenHandler
{
    string AccountGuid { get; }
    bool HasAccount { get; }

    Task<string> GetRefreshTokenAsync();
    Task<string> GetRefreshTokenAsync(string accountGuid);

    void SaveRefreshToken(string refreshToken);
    string GetAccessToken();
}
