namespace Galbemex.Wfm.LanreRix.Data.Resources.About.DataServices.Demo;

/// <summary>
/// The demo data service: the newest version's members, served from demo data.
/// </summary>
public interface IAboutDataService : V1._1.IAboutDataService
{
}
