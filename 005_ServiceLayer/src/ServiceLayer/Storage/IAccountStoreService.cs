/*
 * Declares operations keyed by an account GUID string for reading and saving string lookups and
 * refresh tokens, for deleting, and for cleanup.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Galbemex.Wfm.LanreRix.ServiceLayer.Storage;

public interface IAccountStoreService
{
    Task<IDictionary<string, string>> GetAccountSecureStorageLookupAsync(string accountGuid);            

    Task SaveCredentials(string accountGuid, IDictionary<string, string> valueLookup);

    Task SaveRefreshToken(string accountGuid, string refreshToken);

    /// <summary>
    /// The only synchronous member, so callers have nothing to await.
    /// </summary>
    void DeleteCredentials(string accountGuid);

    Task RemoveUnusedAccountsFromSecureStorage(IEnumerable<string> existingAccountGuids);
}
