/*
 * Demo client access check that implements both the current and V1 interfaces and answers true for
 * every base URL, client id and version without making any request.
 */
using LanguageExt;
using LanguageExt.Common;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;
using Galbemex.Wfm.LanreRix.Data.Common.ExtensionMethods;
using V1 = Galbemex.Wfm.LanreRix.Data.Resources.ClientAccess.DataServices.V1;

namespace Galbemex.Wfm.LanreRix.Data.Resources.ClientAccess.DataServices.Demo;

public sealed class ClientAccessDataService : IClientAccessDataService, V1.IClientAccessDataService
{
    public Task<Result<bool>> ClientVersionHasAccessToApi(string baseUrl, string clientId, string clientVersion)
    {
        return true.ToTaskResult();
    }
}
