/*
 * Contract for choosing a colleagues service; Create may return null when no service fits.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Galbemex.Wfm.LanreRix.Logic.Colleagues
{
    public interface IColleaguesServiceFactory
    {
        Task<IColleaguesService?> Create(CancellationToken cancellationToken);
    }
}
