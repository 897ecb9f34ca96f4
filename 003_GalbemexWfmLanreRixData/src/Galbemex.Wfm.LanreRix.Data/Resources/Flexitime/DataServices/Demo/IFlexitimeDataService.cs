namespace Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.DataServices.Demo;

/// <summary>
/// The demo data service: the newest version's members, served from demo data.
/// </summary>
public interface IFlexitimeDataService : V2.IFlexitimeDataService
{
}
