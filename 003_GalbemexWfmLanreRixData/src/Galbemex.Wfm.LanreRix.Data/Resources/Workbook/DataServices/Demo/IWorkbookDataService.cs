namespace Galbemex.Wfm.LanreRix.Data.Resources.Workbook.DataServices.Demo;

/// <summary>
/// The demo data service: the newest version's members, served from demo data.
/// </summary>
public interface IWorkbookDataService : V1.IWorkbookDataService
{
}
