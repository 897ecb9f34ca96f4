/*
 * Version-2 bank list contract, identical in members to the shared one.
 */
namespace Galbemex.Wfm.LanreRix.Logic.BankList.V2;

public interface IBankListService : BankList.IBankListService
{
}
