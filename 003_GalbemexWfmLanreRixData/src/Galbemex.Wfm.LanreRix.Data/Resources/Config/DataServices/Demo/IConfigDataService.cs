namespace Galbemex.Wfm.LanreRix.Data.Resources.Config.DataServices.Demo;

/// <summary>
/// The demo data service: the newest version's members, served from demo data.
/// </summary>
public interface IConfigDataService : V1._1.IConfigDataService
{
}
