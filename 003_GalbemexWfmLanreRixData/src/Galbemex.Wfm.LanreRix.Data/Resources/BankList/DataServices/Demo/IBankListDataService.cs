namespace Galbemex.Wfm.LanreRix.Data.Resources.BankList.DataServices.Demo;

/// <summary>
/// The demo data service: the newest version's members, served from demo data.
/// </summary>
public interface IBankListDataService : V2._1.IBankListDataService
{
}
