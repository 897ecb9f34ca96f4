namespace Galbemex.Wfm.LanreRix.Data.Resources.Calendar.DataServices.Demo;

/// <summary>
/// The demo data service: the newest version's members, served from demo data.
/// </summary>
public interface ICalendarDataService : V2.ICalendarDataService
{
}
