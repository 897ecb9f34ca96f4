/*
 * Forwards bank-list requests to whichever service the injected factory creates on each call, so
 * every request first resolves a backing service and then delegates to it. When the factory yields
 * null, the list call returns an empty list and the availability check returns false.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.BankList.Factories;
using Galbemex.Wfm.LanreRix.Logic.BankList.Models;

namespace Galbemex.Wfm.LanreRix.Logic.BankList
{
    internal sealed class BankListService : IRestBankListService
    {
        #region Private Fields

        private readonly IBankListServiceFactory _ServiceFactory;

        #endregion

        #region Constructors

        public BankListService(IBankListServiceFactory serviceFactory)
        {
            _ServiceFactory = serviceFactory ?? throw new ArgumentNullException(nameof(serviceFactory));
        }

        #endregion

        #region Public Methods
        public async Task<IEnumerable<BankModel>> GetBankListAsync(CancellationToken cancellationToken)
        {
            // Create is awaited on every call, and the created service is not kept between calls.
            var lService = await _ServiceFactory.Create(cancellationToken);

            return lService is null ? new List<BankModel>() : await lService.GetBankListAsync(cancellationToken);
        }

        public async Task<bool> IsBankListAvailableAsync(CancellationToken cancellationToken)
        {
            var lService = await _ServiceFactory.Create(cancellationToken);

            return lService is null ? false : await lService.IsBankListAvailableAsync(cancellationToken);
        }

        #endregion
    }
}
