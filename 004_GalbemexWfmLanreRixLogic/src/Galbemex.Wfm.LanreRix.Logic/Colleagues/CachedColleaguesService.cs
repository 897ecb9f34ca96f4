/*
 * Serves the colleague list for the selected account through a per-account cache and leaves the
 * actual fetching to the REST colleagues service. GetColleaguesAsync hands the selected account
 * guid to the cache. The cache calls back into GetModelsFromApiAsync only when it has no entry or
 * a refresh was requested, and then only while the service is reachable. The availability check
 * goes around the cache.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Logic.Colleagues.Models;
using Galbemex.Wfm.LanreRix.Logic.Common;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore;
using Galbemex.Wfm.LanreRix.ServiceLayer;

namespace Galbemex.Wfm.LanreRix.Logic.Colleagues
{
    internal sealed class CachedColleaguesService : ServiceBase, IColleaguesService
    {
        private readonly IRestColleaguesService _ColleaguesService;
        private readonly IAccountService _AccountService;
        private readonly AccountCache<IEnumerable<ColleagueModel>> _Cache;

        public CachedColleaguesService(
            IRestColleaguesService colleaguesService,
            IAccountService accountService,
            IBus bus,
            IAppStates appStates)
            : base(accountService)
        {
            _ColleaguesService = colleaguesService ?? throw new ArgumentNullException(nameof(colleaguesService));
            _AccountService = accountService ?? throw new ArgumentNullException(nameof(accountService));
            // The cache takes GetModelsFromApiAsync as its loader and subscribes to the bus
            // itself. When the loader returns null, the cache keeps whatever entry it already
            // held.
            _Cache = new(bus, GetModelsFromApiAsync, appStates);
        }

        public Task<IEnumerable<ColleagueModel>?> GetColleaguesAsync(CancellationToken cancellationToken)
        {
            // GetSelectedAccountGuid is inherited from ServiceBase and is read on every call, so
            // switching accounts switches cache entries.
            return _Cache.GetCachedItem(GetSelectedAccountGuid(), cancellationToken);
        }

        public Task<bool> IsColleaguesAvailable(CancellationToken cancellationToken)
        {
            // Availability is asked fresh on every call and is never cached.
            return _ColleaguesService.IsColleaguesAvailable(cancellationToken);
        }

        /// <summary>
        /// Loader the cache invokes on a miss or refresh. It does no mapping of its own.
        /// </summary>
        private async Task<IEnumerable<ColleagueModel>?> GetModelsFromApiAsync(CancellationToken cancellationToken)
        {
            return await _ColleaguesService.GetColleaguesAsync(cancellationToken);
        }
    }
}
