namespace Galbemex.Wfm.LanreRix.Data.Resources.Absence.DataServices.Demo;

/// <summary>
/// The demo data service: the newest version's members, served from demo data.
/// </summary>
public interface IAbsenceDataService : V6.IAbsenceDataService
{
}
