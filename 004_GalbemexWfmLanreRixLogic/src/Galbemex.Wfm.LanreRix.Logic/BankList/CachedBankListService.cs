/*
 * Serves the bank list for the currently selected account through a per-account cache, while the
 * availability check goes straight to the REST service. GetBankListAsync asks the cache for the
 * entry under the selected account's guid. The cache is built around GetModelsFromApiAsync as its
 * loader, so any cached list comes from the REST service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Logic.BankList.Models;
using Galbemex.Wfm.LanreRix.Logic.Common;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore;
using Galbemex.Wfm.LanreRix.ServiceLayer;

namespace Galbemex.Wfm.LanreRix.Logic.BankList
{
    internal sealed class CachedBankListService : ServiceBase, IBankListService
    {
        #region Private Fields

        private readonly IRestBankListService _BankListService;
        private readonly IAccountService _AccountService;
        private readonly AccountCache<List<BankModel>> _Cache;

        #endregion

        #region Constructors

        public CachedBankListService(IRestBankListService bankListService, IAccountService accountService, IBus bus, IAppStates appStates) : base(accountService)
        {
            _BankListService = bankListService ?? throw new ArgumentNullException(nameof(bankListService));
            _AccountService = accountService ?? throw new ArgumentNullException(nameof(accountService));
            // The bus and app states go only to the cache. GetModelsFromApiAsync is passed as the
            // loader delegate, which ties the cache's contents to the REST bank list.
            _Cache = new AccountCache<List<BankModel>>(bus, GetModelsFromApiAsync, appStates);
        }

        #endregion

        #region Public Methods

        public async Task<IEnumerable<BankModel>> GetBankListAsync(CancellationToken cancellationToken)
        {
            // The selected account guid is the cache key, so each account gets its own list.
            var lResult = await _Cache.GetCachedItem(GetSelectedAccountGuid(), cancellationToken);

            // A null from the cache becomes an empty collection, so callers never receive null.
            return lResult ?? [];
        }


        /// <summary>
        /// This call bypasses the cache and asks the REST service every time.
        /// </summary>
        public Task<bool> IsBankListAvailableAsync(CancellationToken cancellationToken)
        {
            return _BankListService.IsBankListAvailableAsync(cancellationToken);
        }

        #endregion

        #region Private Methods

        private async Task<List<BankModel>?> GetModelsFromApiAsync(CancellationToken cancellationToken)
        {
            var lList = await _BankListService.GetBankListAsync(cancellationToken);
            // The result is copied into a List to match the cache's List<BankModel> type. A null
            // from the service stays null and is turned into an empty collection by
            // GetBankListAsync.
            return lList?.ToList();
        }

        #endregion
    }
}
