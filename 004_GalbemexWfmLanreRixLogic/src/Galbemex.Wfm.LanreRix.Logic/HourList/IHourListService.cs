/*
 * The shared hour list contract. It lists accounting items, optionally with exported ones, and
 * fetches one item by key as a nullable result. It signs and unsigns an item by key, returning a
 * success flag, and checks whether the feature is available.
 */
using Galbemex.Wfm.LanreRix.Logic.HourList.Models;

namespace Galbemex.Wfm.LanreRix.Logic.HourList
{
    public interface IHourListService
    {
        Task<IEnumerable<AccountingItemModel>> GetAccountingItems(bool includeExported, CancellationToken cancellationToken);

        Task<AccountingItemModel?> GetAccountingItem(string accountingItemKey, CancellationToken cancellationToken);

        Task<bool> SignAccountingItem(string accountingItemKey, CancellationToken cancellationToken);

        Task<bool> UnsignAccountingItem(string accountingItemKey, CancellationToken cancellationToken);

        Task<bool> IsHourListAvailable(CancellationToken cancellationToken);
    }
}
