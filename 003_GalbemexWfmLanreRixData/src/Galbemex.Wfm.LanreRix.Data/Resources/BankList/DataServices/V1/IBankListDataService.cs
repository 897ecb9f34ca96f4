/*
 * Fetches banks as V1 bank entities inside a LanguageExt Result, honouring a cancellation token.
 */
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Resources.BankList.Entities.V1;

namespace Galbemex.Wfm.LanreRix.Data.Resources.BankList.DataServices.V1
{
    public interface IBankListDataService
    {
        /// <summary>
        /// Returns a list of banks.
        /// </summary>
        Task<Result<IEnumerable<BankEntity>?>> GetBankList(CancellationToken cancellationToken);
    }
}
