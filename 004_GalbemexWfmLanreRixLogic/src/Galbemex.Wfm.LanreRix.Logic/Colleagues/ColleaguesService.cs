/*
 * Picks the versioned colleagues backend through the factory on every call and forwards to it. A
 * change in app state or API resources therefore takes effect on the next call.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.Colleagues.Models;

namespace Galbemex.Wfm.LanreRix.Logic.Colleagues
{
    internal sealed class ColleaguesService : IRestColleaguesService
    {
        private readonly IColleaguesServiceFactory _ColleaguesServiceFactory;

        public ColleaguesService(IColleaguesServiceFactory colleaguesServiceFactory)
        {
            _ColleaguesServiceFactory = colleaguesServiceFactory ?? throw new ArgumentNullException(nameof(colleaguesServiceFactory));
        }

        public async Task<IEnumerable<ColleagueModel>?> GetColleaguesAsync(CancellationToken cancellationToken)
        {
            IColleaguesService? colleaguesService = await _ColleaguesServiceFactory.Create(cancellationToken);

            if (colleaguesService is null)
            {
                // When no backend applies, the result is an empty list rather than null, so the
                // cache above stores it as a valid result.
                return [];
            }

            return await colleaguesService.GetColleaguesAsync(cancellationToken);
        }

        public async Task<bool> IsColleaguesAvailable(CancellationToken cancellationToken)
        {
            IColleaguesService? colleaguesService = await _ColleaguesServiceFactory.Create(cancellationToken);

            // Returns false without calling any backend when the factory yields none.
            return colleaguesService is not null && await colleaguesService.IsColleaguesAvailable(cancellationToken);
        }
    }
}
