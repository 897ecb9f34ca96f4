/*
 * An empty interface that tags the V1 variant of the shared workbook contract.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Workbook.V1;

public interface IWorkbookService : Workbook.IWorkbookService
{
}
