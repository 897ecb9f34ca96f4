/*
 * Declares calls to list accounting items, optionally including exported ones, to fetch one by its
 * key, and to sign or unsign one by key, with signing returning a string; each call yields a
 * LanguageExt Result.
 */
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Resources.HourList.Entities;

namespace Galbemex.Wfm.LanreRix.Data.Resources.HourList.DataServices.V1._1;

public interface IHourListDataService
{
    public Task<Result<IEnumerable<AccountingItemEntity>>> GetAccountingItems(bool includeExported,
        CancellationToken cancellationToken);

    public Task<Result<AccountingItemEntity>> GetAccountingItem(string accountingItemKey,
        CancellationToken cancellationToken);

    public Task<Result<string>> SignAccountingItem(string accountingItemKey,
        CancellationToken cancellationToken);

    public Task<Result<string>> UnsignAccountingItem(string accountingItemKey,
        CancellationToken cancellationToken);
}
