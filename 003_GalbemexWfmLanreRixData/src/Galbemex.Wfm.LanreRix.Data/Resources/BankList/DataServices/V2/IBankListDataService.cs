/*
 * Retrieves the bank list as V2 bank entities wrapped in a LanguageExt Result, and the call can be
 * cancelled.
 */
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Resources.BankList.Entities.V2;

namespace Galbemex.Wfm.LanreRix.Data.Resources.BankList.DataServices.V2
{
    public interface IBankListDataService
    {
        /// <summary>
        /// Returns a list of banks.
        /// </summary>
        Task<Result<IEnumerable<BankEntity>?>> GetBankListAsync(CancellationToken cancellationToken);
    }
}
