namespace Galbemex.Wfm.LanreRix.Data.Resources.Callouts.DataServices.Demo;

/// <summary>
/// The demo data service: the newest version's members, served from demo data.
/// </summary>
public interface ICalloutsDataService : V3.ICalloutsDataService
{
}
