namespace Galbemex.Wfm.LanreRix.Data.Resources.ClientAccess.DataServices.Demo;

/// <summary>
/// The demo data service: the newest version's members, served from demo data.
/// </summary>
public interface IClientAccessDataService : V1.IClientAccessDataService
{
}
