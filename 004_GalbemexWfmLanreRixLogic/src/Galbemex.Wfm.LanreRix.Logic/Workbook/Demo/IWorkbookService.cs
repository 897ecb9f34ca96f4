/*
 * Gives the demo workbook service its own type, adding no members.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Workbook.Demo;

public interface IWorkbookService : Workbook.IWorkbookService
{
}
