/*
 * Bank list service contract in the Demo namespace; it adds no members.
 */
namespace Galbemex.Wfm.LanreRix.Logic.BankList.Demo;

public interface IBankListService : BankList.IBankListService
{
}
