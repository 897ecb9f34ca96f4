/*
 * Serves the bank list in demo mode. BankListServiceBase receives the injected factory and the
 * V2.1-shaped entities from InternalGetBankListAsync, and turns them into BankModel values.
 */
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using DataBankListService = Galbemex.Wfm.LanreRix.Data.Resources.BankList.DataServices.Demo.IBankListDataService;
using EntitiesBankEntity = Galbemex.Wfm.LanreRix.Data.Resources.BankList.Entities.V2._1.BankEntity;
using Galbemex.Wfm.LanreRix.Logic.BankList.Models;

namespace Galbemex.Wfm.LanreRix.Logic.BankList.Demo;

public sealed class BankListService : BankListServiceBase<EntitiesBankEntity>, IBankListService
{
    private readonly DataBankListService _DataService;

    public BankListService(DataBankListService dataService, IModelFactory<EntitiesBankEntity, BankModel> modelFactory) : base(modelFactory) 
    {
        _DataService = dataService ?? throw new ArgumentNullException(nameof(dataService));
    }

    /// <summary>
    /// Forwards the demo data service's Result unchanged; conversion to models is left to
    /// BankListServiceBase.
    /// </summary>
    protected override Task<Result<IEnumerable<EntitiesBankEntity>>> InternalGetBankListAsync(CancellationToken cancellationToken)
    {
        return _DataService.GetBankListAsync(cancellationToken);
    }

    /// <summary>
    /// Completes with true without contacting anything. BankListServiceFactory returns this service
    /// whenever the app state is Demo, before any API check.
    /// </summary>
    public Task<bool> IsBankListAvailableAsync(CancellationToken cancellationToken)
    {
        return Task.FromResult(true);
    }
}
