/*
 * Turns hour-list data-service results into accounting item models and normalizes each entity
 * first. Both reads pass HandleResult the data result, a mapping lambda and a fallback value. The
 * lambda sets IsFullySignedByEmployee from whether EmployeeSignature holds non-whitespace text. It
 * then sets IgnoreTransferPay to false and empties Comment on every detail, and hands the entities
 * to the model factory. Sign and unsign await the data service and then answer true, and
 * availability answers true without any call.
 */
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Resources.HourList.DataServices.V1;
using Galbemex.Wfm.LanreRix.Data.Resources.HourList.Entities;
using Galbemex.Wfm.LanreRix.Logic.Common;
using Galbemex.Wfm.LanreRix.Logic.HourList.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.HourList.V1
{
    public sealed class HourListService : RestServiceBase, IHourListService
    {
        protected readonly IHourListDataService _DataService;
        /// <summary>
        /// Used only through CreateModels, which takes a sequence, so single items are wrapped
        /// before conversion.
        /// </summary>
        protected readonly IModelFactory<AccountingItemEntity, AccountingItemModel> _ModelFactory;

        public HourListService(IHourListDataService dataService, IModelFactory<AccountingItemEntity, AccountingItemModel> modelFactory)
        {
            _DataService = dataService ?? throw new ArgumentNullException(nameof(dataService));
            _ModelFactory = modelFactory ?? throw new ArgumentNullException(nameof(modelFactory));
        }

        public async Task<IEnumerable<AccountingItemModel>> GetAccountingItems(bool includeExported, CancellationToken cancellationToken)
        {
            var operationResult = await _DataService.GetAccountingItems(includeExported, cancellationToken);
            return HandleResult(operationResult, value =>
            {
                // Materialized once so that the ForEach passes change the same entity instances
                // that the factory then converts.
                var accountingItems = value.ToList();

                // Example: a signature of "  " gives false and "x" gives true.
                accountingItems.ForEach(item => item.IsFullySignedByEmployee = !string.IsNullOrWhiteSpace(item.EmployeeSignature));
                accountingItems.ForEach(item => item.Details.ForEach(detail => detail.IgnoreTransferPay = false));

                // Clear comments
                accountingItems.ForEach(item => item.Details.ForEach(detail => detail.Comment = string.Empty));

                return _ModelFactory.CreateModels(accountingItems);
            }, null!);
        }

        public async Task<AccountingItemModel?> GetAccountingItem(string accountingItemKey, CancellationToken cancellationToken)
        {
            var operationResult = await _DataService.GetAccountingItem(accountingItemKey, cancellationToken);
            return HandleResult(operationResult, value =>
            {
                value.IsFullySignedByEmployee = !string.IsNullOrWhiteSpace(value.EmployeeSignature);
                value.Details.ForEach(detail => detail.IgnoreTransferPay = false);

                // Clear comments
                value.Details.ForEach(detail => detail.Comment = string.Empty);

                // The single entity is wrapped in an array for CreateModels, and FirstOrDefault
                // gives null if the factory returns no model.
                return _ModelFactory.CreateModels(new[] { value }).FirstOrDefault();
            }, null);
        }

        public async Task<bool> SignAccountingItem(string accountingItemKey, CancellationToken cancellationToken)
        {
            await _DataService.SignAccountingItem(accountingItemKey, cancellationToken);
            // Answers true as soon as the data call completes, and the data call's result is not
            // looked at.
            return await Task.FromResult(true);
        }

        public async Task<bool> UnsignAccountingItem(string accountingItemKey, CancellationToken cancellationToken)
        {
            await _DataService.UnsignAccountingItem(accountingItemKey, cancellationToken);
            return await Task.FromResult(true);
        }

        public Task<bool> IsHourListAvailable(CancellationToken cancellationToken)
        {
            // Fixed at true, with no call to the data service.
            return Task.FromResult(true);
        }
    }
}
