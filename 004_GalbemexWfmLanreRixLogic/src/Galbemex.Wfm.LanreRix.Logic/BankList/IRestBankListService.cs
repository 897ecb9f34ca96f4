/*
 * REST-backed variant of the bank list service; it declares no extra members.
 */
namespace Galbemex.Wfm.LanreRix.Logic.BankList
{
    public interface IRestBankListService : IBankListService
    {
    }
}
