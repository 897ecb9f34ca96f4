/*
 * Creates the bank list service asynchronously; the result may be null.
 */
namespace Galbemex.Wfm.LanreRix.Logic.BankList.Factories;

public interface IBankListServiceFactory
{
    Task<IBankListService?> Create(CancellationToken cancellationToken);
}
