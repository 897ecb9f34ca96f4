/*
 * Asks whether a client, given by id and version, may use the API at the given base URL.
 */
using System.Threading.Tasks;
using LanguageExt.Common;

namespace Galbemex.Wfm.LanreRix.Data.Resources.ClientAccess.DataServices.V1;

public interface IClientAccessDataService
{
    Task<Result<bool>> ClientVersionHasAccessToApi(string baseUrl, string clientId, string clientVersion);
}
