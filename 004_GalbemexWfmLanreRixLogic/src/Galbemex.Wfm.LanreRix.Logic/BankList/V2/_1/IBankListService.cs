/*
 * Bank list service contract in the V2._1 namespace; it adds no members.
 */
namespace Galbemex.Wfm.LanreRix.Logic.BankList.V2._1;

public interface IBankListService : BankList.IBankListService
{
}
