/*
 * Contract for cancellable asynchronous checks of whether a resource type is available, plus a
 * refresh call.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;

public interface IApiResourceService
{
    Task<bool> IsResourceAvailable<T>(CancellationToken cancellationToken)
        where T: IApiResource, new();

    Task RefreshAsync(CancellationToken cancellationToken);
}
