/*
 * Serves hour list accounting items by calling the hour list data service and turning the returned
 * entities into models through the injected factory. Reads pass the data result and a mapping
 * lambda to the inherited HandleResult helper. Signing and unsigning forward the key to the data
 * service and report true once that call finishes. Both dependencies are required at construction.
 */
using Galbemex.Wfm.LanreRix.Data.Resources.HourList.DataServices.V1._1;
using Galbemex.Wfm.LanreRix.Data.Resources.HourList.Entities;
using Galbemex.Wfm.LanreRix.Logic.HourList.Models;
using Galbemex.Wfm.LanreRix.Logic.Common;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.HourList.V1._1;
public sealed class HourListService : RestServiceBase, IHourListService
{
    protected readonly IHourListDataService _DataService;
    protected readonly IModelFactory<AccountingItemEntity, AccountingItemModel> _ModelFactory;


    public HourListService(IHourListDataService dataService, IModelFactory<AccountingItemEntity, AccountingItemModel> modelFactory)
    {
        _DataService = dataService ?? throw new ArgumentNullException(nameof(dataService));
        _ModelFactory = modelFactory ?? throw new ArgumentNullException(nameof(modelFactory));
    }

    #region IHourListService Members

    public async Task<IEnumerable<AccountingItemModel>> GetAccountingItems(bool includeExported, CancellationToken cancellationToken)
    {

        var getDataResult = await _DataService.GetAccountingItems(includeExported, cancellationToken);

        // The lambda builds models from the returned entities, and a null default of the
        // collection type is passed along with it.
        return HandleResult(getDataResult, value =>
        {
            return _ModelFactory.CreateModels(value);
        }, default(IEnumerable<AccountingItemModel>));
    }

    public async Task<AccountingItemModel?> GetAccountingItem(string accountingItemKey, CancellationToken cancellationToken)
    {
         var getDataResult = await _DataService.GetAccountingItem(accountingItemKey, cancellationToken);

        return HandleResult(getDataResult, value =>
        {
            // The single entity is wrapped in a one-element collection so the batch factory can be
            // reused, and FirstOrDefault takes its only model.
            return _ModelFactory.CreateModels([value]).FirstOrDefault();
        }, default(AccountingItemModel));
    }

    public async Task<bool> SignAccountingItem(string accountingItemKey, CancellationToken cancellationToken)
    {

        await _DataService.SignAccountingItem(accountingItemKey, cancellationToken);

        // True is returned whenever the data call completes; a failing call surfaces as an
        // exception through the await rather than as false.
        return await Task.FromResult(true);
    }

    public async Task<bool> UnsignAccountingItem(string accountingItemKey, CancellationToken cancellationToken)
    {

        await _DataService.UnsignAccountingItem(accountingItemKey, cancellationToken);

        return await Task.FromResult(true);
    }

    public Task<bool> IsHourListAvailable(CancellationToken cancellationToken)
    {
        // Availability is always reported as true without consulting the data service.
        return Task.FromResult(true);
    }

    #endregion
}
