namespace Galbemex.Wfm.LanreRix.Data.Resources.HourList.DataServices.Demo;

/// <summary>
/// The demo data service: the newest version's members, served from demo data.
/// </summary>
public interface IHourListDataService : V1._1.IHourListDataService
{
}
