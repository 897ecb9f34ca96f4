/*
 * Fetches the bank list from the api/v1/banks route through the base class GetAsync, which returns
 * the typed Result. The base class is built from the injected factory.
 */
using Galbemex.Wfm.LanreRix.Data.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;
using Galbemex.Wfm.LanreRix.Data.Resources.BankList.Entities.V1;
using LanguageExt.Common;

namespace Galbemex.Wfm.LanreRix.Data.Resources.BankList.DataServices.V1;

public sealed class BankListDataService: AppDataServiceBase, IBankListDataService
{
    public BankListDataService(IAppDataServiceFactory dataServiceFactory) : base(dataServiceFactory)
    {
    }

    public Task<Result<IEnumerable<BankEntity>>> GetBankList(CancellationToken cancellationToken)
        => GetAsync<IEnumerable<BankEntity>>("api/v1/banks", cancellationToken);
}
