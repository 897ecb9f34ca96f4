/*
 * Contract for reading the bank list and for asking whether the bank list feature is available at
 * all.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.BankList.Models;

namespace Galbemex.Wfm.LanreRix.Logic.BankList
{
    public interface IBankListService
    {
        Task<IEnumerable<BankModel>> GetBankListAsync(CancellationToken cancellationToken);

        Task<bool> IsBankListAvailableAsync(CancellationToken cancellationToken);
    }
}
