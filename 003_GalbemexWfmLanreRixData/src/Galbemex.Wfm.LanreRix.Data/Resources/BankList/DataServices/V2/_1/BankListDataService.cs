/*
 * Fetches the bank list from the version 2.1 banks endpoint through the inherited GetAsync helper,
 * which works from the factory passed to the constructor.
 */
using Galbemex.Wfm.LanreRix.Data.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;
using Galbemex.Wfm.LanreRix.Data.Resources.BankList.Entities.V2._1;
using LanguageExt.Common;

namespace Galbemex.Wfm.LanreRix.Data.Resources.BankList.DataServices.V2._1;

public sealed class BankListDataService : AppDataServiceBase, IBankListDataService
{
    public BankListDataService(IAppDataServiceFactory dataServiceFactory) : base(dataServiceFactory)
    {
    }

    /// <summary>
    /// No filtering or paging happens here.
    /// </summary>
    public Task<Result<IEnumerable<BankEntity>>> GetBankListAsync(CancellationToken cancellationToken)
        => GetAsync<IEnumerable<BankEntity>>("api/v2.1/banks", cancellationToken);
}
