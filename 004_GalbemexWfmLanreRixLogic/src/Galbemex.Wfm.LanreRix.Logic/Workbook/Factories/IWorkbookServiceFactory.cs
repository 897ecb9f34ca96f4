/*
 * Asynchronous factory that creates an IWorkbookService and accepts cancellation.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Galbemex.Wfm.LanreRix.Logic.Workbook.Factories;

public interface IWorkbookServiceFactory
{
    Task<IWorkbookService> Create(CancellationToken cancellationToken);
}
