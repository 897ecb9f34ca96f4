namespace Galbemex.Wfm.LanreRix.Data.Resources.Availability.DataServices.Demo;

/// <summary>
/// The demo data service: the newest version's members, served from demo data.
/// </summary>
public interface IAvailabilityDataService : V1.IAvailabilityDataService
{
}
