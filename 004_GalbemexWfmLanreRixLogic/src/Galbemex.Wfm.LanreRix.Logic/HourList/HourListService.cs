/*
 * Forwards each hour-list call to an implementation that the factory creates anew on every call,
 * with the caller's token. Nothing is cached between calls, so two calls can reach different
 * implementations. When the factory returns null, list reads give an empty array, single reads
 * give null, and sign, unsign and availability checks give false.
 */
using Galbemex.Wfm.LanreRix.Logic.HourList.Factories;
using Galbemex.Wfm.LanreRix.Logic.HourList.Models;

namespace Galbemex.Wfm.LanreRix.Logic.HourList
{
    public sealed class HourListService : IHourListService
    {
        /// <summary>
        /// Consulted on every call, so the available implementation is decided per request, not
        /// once at construction.
        /// </summary>
        private readonly IHourListServiceFactory _HourListServiceFactory;

        public HourListService(IHourListServiceFactory hourListServiceFactory)
        {
            _HourListServiceFactory = hourListServiceFactory ?? throw new ArgumentNullException(nameof(hourListServiceFactory));
        }

        public async Task<IEnumerable<AccountingItemModel>> GetAccountingItems(bool includeExported, CancellationToken cancellationToken)
        {
            var hourList = await _HourListServiceFactory.Create(cancellationToken);
            // The ternary calls GetAccountingItems only when an implementation exists, so a null
            // from the factory never reaches it.
            return hourList is not null ? await hourList.GetAccountingItems(includeExported, cancellationToken) : Array.Empty<AccountingItemModel>();
        }

        public async Task<AccountingItemModel?> GetAccountingItem(string accountingItemKey, CancellationToken cancellationToken)
        {
            var hourList = await _HourListServiceFactory.Create(cancellationToken);
            return hourList is not null ? await hourList.GetAccountingItem(accountingItemKey, cancellationToken) : null;
        }

        public async Task<bool> SignAccountingItem(string accountingItemKey, CancellationToken cancellationToken)
        {
            var hourList = await _HourListServiceFactory.Create(cancellationToken);
            // && short-circuits, so with no implementation false is returned and no sign call is
            // made.
            return hourList is not null && await hourList.SignAccountingItem(accountingItemKey, cancellationToken);
        }

        public async Task<bool> UnsignAccountingItem(string accountingItemKey, CancellationToken cancellationToken)
        {
            var hourList = await _HourListServiceFactory.Create(cancellationToken);
            return hourList is not null && await hourList.UnsignAccountingItem(accountingItemKey, cancellationToken);
        }

        public async Task<bool> IsHourListAvailable(CancellationToken cancellationToken)
        {
            var hourList = await _HourListServiceFactory.Create(cancellationToken);
            return hourList is not null && await hourList.IsHourListAvailable(cancellationToken);
        }
    }
}
