namespace Galbemex.Wfm.LanreRix.Data.Resources.Requests.DataServices.Demo;

/// <summary>
/// The demo data service: the newest version's members, served from demo data.
/// </summary>
public interface IRequestsDataService : V1.IRequestsDataService
{
}
