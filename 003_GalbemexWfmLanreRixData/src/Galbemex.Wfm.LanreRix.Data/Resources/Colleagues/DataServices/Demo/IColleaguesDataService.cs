namespace Galbemex.Wfm.LanreRix.Data.Resources.Colleagues.DataServices.Demo;

/// <summary>
/// The demo data service: the newest version's members, served from demo data.
/// </summary>
public interface IColleaguesDataService : V1._1.IColleaguesDataService
{
}
