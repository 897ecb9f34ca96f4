/*
 * Maps hour-list operations onto versioned timesheet routes, passing each call to the GetAsync and
 * PostAsync helpers inherited from AppDataServiceBase. Subclasses supply only Version, which goes
 * after "api/" in every route, so one set of methods serves several API versions. Each method
 * returns the helper's task unchanged.
 */
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;
using Galbemex.Wfm.LanreRix.Data.Resources.HourList.Entities;

namespace Galbemex.Wfm.LanreRix.Data.Resources.HourList.DataServices;

public abstract class HourListDataServiceBase : AppDataServiceBase
{
    /// <summary>
    /// The route segment for the API version; "v1" gives api/v1/timesheets.
    /// </summary>
    protected abstract string Version { get; }

    protected HourListDataServiceBase(IAppDataServiceFactory dataServiceFactory)
        : base(dataServiceFactory)
    {
    }

    /// <summary>
    /// includeExported goes to GetAsync as the JSON request object rather than as part of the
    /// route.
    /// </summary>
    public Task<Result<IEnumerable<AccountingItemEntity>>> GetAccountingItems(bool includeExported, CancellationToken cancellationToken)
    {
        return GetAsync<IEnumerable<AccountingItemEntity>>(
            $"api/{Version}/timesheets",
            cancellationToken,
            jsonRequestObject: new { includeExported }
        );
    }

    /// <summary>
    /// For key "42" and Version "v1" the route is api/v1/timesheets/42.
    /// </summary>
    public Task<Result<AccountingItemEntity>> GetAccountingItem(string accountingItemKey, CancellationToken cancellationToken)
    {
        return GetAsync<AccountingItemEntity>(
            $"api/{Version}/timesheets/{accountingItemKey}",
            cancellationToken
        );
    }

    /// <summary>
    /// Sign and unsign post to sibling sub-routes of the same item without a request object, and
    /// the Result carries a string.
    /// </summary>
    public Task<Result<string>> SignAccountingItem(string accountingItemKey, CancellationToken cancellationToken)
    {
        return PostAsync(
            $"api/{Version}/timesheets/{accountingItemKey}/sign",
            cancellationToken
        );
    }

    public Task<Result<string>> UnsignAccountingItem(string accountingItemKey, CancellationToken cancellationToken)
    {
        return PostAsync(
            $"api/{Version}/timesheets/{accountingItemKey}/unsign",
            cancellationToken
        );
    }
}
