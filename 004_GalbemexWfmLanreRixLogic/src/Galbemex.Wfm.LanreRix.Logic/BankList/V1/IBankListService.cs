/*
 * Bank list service contract in the V1 namespace; it adds no members.
 */
namespace Galbemex.Wfm.LanreRix.Logic.BankList.V1;

public interface IBankListService : BankList.IBankListService
{
}
