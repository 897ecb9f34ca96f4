/*
 * Asks the server at the given base URL whether a client id and version may use the API.
 */
using LanguageExt;
using LanguageExt.Common;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Data.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;

namespace Galbemex.Wfm.LanreRix.Data.Resources.ClientAccess.DataServices.V1;

public sealed class ClientAccessDataService(IAppDataServiceFactory dataServiceFactory) : AppDataServiceBase(dataServiceFactory), IClientAccessDataService
{
    public Task<Result<bool>> ClientVersionHasAccessToApi(string baseUrl, string clientId, string clientVersion)
    {
        // Uses the overload that takes an explicit base URL and passes anonymous: true; it also
        // uses CancellationToken.None, so callers cannot cancel the request.
        return this.GetAsync<bool>(
            baseUrl,
            $"api/v1/clientaccess/{clientId}/{clientVersion}",
            CancellationToken.None, anonymous: true);
    }
}
