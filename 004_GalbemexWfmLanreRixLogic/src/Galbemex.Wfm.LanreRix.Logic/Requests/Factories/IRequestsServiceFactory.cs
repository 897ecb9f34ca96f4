/*
 * Asynchronous factory that creates an IRequestsService and accepts a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Galbemex.Wfm.LanreRix.Logic.Requests.Factories;

public interface IRequestsServiceFactory
{
    Task<IRequestsService> Create(CancellationToken cancellationToken);
}
