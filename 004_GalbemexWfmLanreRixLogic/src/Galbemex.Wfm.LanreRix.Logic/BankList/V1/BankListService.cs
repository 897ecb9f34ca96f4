/*
 * Serves the bank list from the V1 API. The data service's Result of V1 entities goes to
 * BankListServiceBase, which also receives the factory that turns V1 entities into BankModel.
 * BankListServiceFactory picks this service only when neither V2.1 nor V2 is available.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Resources.BankList.DataServices.V1;
using Galbemex.Wfm.LanreRix.Data.Resources.BankList.Entities.V1;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.BankList.V1;

public sealed class BankListService : BankListServiceBase<BankEntity>, IBankListService
{
    private readonly IBankListDataService _BankListDataService;
    private readonly IModelFactory<BankEntity, Models.BankModel> _BankModelFactory;

    public BankListService(IBankListDataService dataService, IModelFactory<BankEntity, Models.BankModel> modelFactory) : base(modelFactory)
    {
        _BankListDataService = dataService ?? throw new ArgumentNullException(nameof(dataService));
        // The factory is handed to the base constructor and also kept here; this null check runs
        // after the base constructor has received the same factory.
        _BankModelFactory = modelFactory ?? throw new ArgumentNullException(nameof(modelFactory));
    }

    protected override Task<Result<IEnumerable<BankEntity>>> InternalGetBankListAsync(CancellationToken cancellationToken)
    {
        return _BankListDataService.GetBankList(cancellationToken);
    }

    /// <summary>
    /// Always true; whether V1 exists is decided by BankListServiceFactory before this service is
    /// chosen.
    /// </summary>
    public Task<bool> IsBankListAvailableAsync(CancellationToken cancellationToken)
    {
        return Task.FromResult(true);
    }
}
