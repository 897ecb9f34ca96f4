namespace Galbemex.Wfm.LanreRix.Data.Resources.Extra.DataServices.Demo;

/// <summary>
/// The demo data service: the newest version's members, served from demo data.
/// </summary>
public interface IExtraDataService : V1.IExtraDataService
{
}
