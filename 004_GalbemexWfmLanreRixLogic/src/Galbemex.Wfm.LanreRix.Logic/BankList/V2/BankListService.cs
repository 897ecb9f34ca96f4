/*
 * Binds the bank-list pipeline to the V2 data service. Fetching is handed straight to that data
 * service, and the base class converts the result to models using the same factory passed up
 * through the constructor. Availability is always reported as true, without contacting the data
 * service.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using LanguageExt;
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Resources.BankList.DataServices.V2;
using Galbemex.Wfm.LanreRix.Data.Resources.BankList.Entities.V2;
using Galbemex.Wfm.LanreRix.Logic.BankList.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.BankList.V2;

public sealed class BankListService : BankListServiceBase<BankEntity>, IBankListService
    {
        #region Private Fields

        private readonly IBankListDataService _BankListDataService;
        /// <summary>
        /// Refers to the same factory instance that is handed to the base constructor.
        /// </summary>
        private readonly IModelFactory<BankEntity, BankModel> _BankModelFactory;

        #endregion

        #region Constructors

        public BankListService(IBankListDataService dataService, IModelFactory<BankEntity, BankModel> modelFactory) : base(modelFactory)
        {
            _BankListDataService = dataService ?? throw new ArgumentNullException(nameof(dataService));
            _BankModelFactory = modelFactory ?? throw new ArgumentNullException(nameof(modelFactory));
        }

        #endregion

        #region Public Methods

        public Task<bool> IsBankListAvailableAsync(CancellationToken cancellationToken)
        {
            // Completes synchronously with true, so a caller of the outer service gets true
            // whenever the factory produces this service.
            return Task.FromResult(true);
        }

        #endregion

        #region Protected Methods

        protected override Task<Result<IEnumerable<BankEntity>>> InternalGetBankListAsync(CancellationToken cancellationToken)
        {
            // The data service's Result is returned unchanged, and the base class handles both
            // success and failure.
            return _BankListDataService.GetBankListAsync(cancellationToken);
        }

        #endregion
    }
