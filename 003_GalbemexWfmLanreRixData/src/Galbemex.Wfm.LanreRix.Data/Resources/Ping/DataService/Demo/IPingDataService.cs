namespace Galbemex.Wfm.LanreRix.Data.Resources.Ping.DataService.Demo;

/// <summary>
/// The demo data service: the newest version's members, served from demo data.
/// </summary>
public interface IPingDataService : V1.IPingDataService
{
}
