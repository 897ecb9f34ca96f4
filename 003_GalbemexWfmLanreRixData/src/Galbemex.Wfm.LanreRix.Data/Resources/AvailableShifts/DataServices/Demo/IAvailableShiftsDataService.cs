namespace Galbemex.Wfm.LanreRix.Data.Resources.AvailableShifts.DataServices.Demo;

/// <summary>
/// The demo data service: the newest version's members, served from demo data.
/// </summary>
public interface IAvailableShiftsDataService : V3._1.IAvailableShiftsDataService
{
}
