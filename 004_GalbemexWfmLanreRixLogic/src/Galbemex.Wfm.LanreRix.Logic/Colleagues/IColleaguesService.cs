/*
 * The shared contract for colleague lookups. GetColleaguesAsync may yield null instead of a list,
 * and IsColleaguesAvailable reports whether the feature can be used.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.Colleagues.Models;

namespace Galbemex.Wfm.LanreRix.Logic.Colleagues
{
    public interface IColleaguesService
    {
        Task<IEnumerable<ColleagueModel>?> GetColleaguesAsync(CancellationToken cancellationToken);

        Task<bool> IsColleaguesAvailable(CancellationToken cancellationToken);
    }
}
