/*
 * Front-facing workbook service that asks a factory for a concrete handler on every call and
 * forwards the request to it. Each method first awaits Create with the cancellation token, and the
 * result is never stored, so there is one factory call per request. If the factory returns null,
 * the data methods return null and IsWorkbookAvailable returns false. Otherwise the arguments and
 * the same token go to the handler unchanged.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.Workbook.Factories;
using Galbemex.Wfm.LanreRix.Logic.Workbook.Models;

namespace Galbemex.Wfm.LanreRix.Logic.Workbook
{
    public sealed class WorkbookService : IWorkbookService
    {
        private readonly IWorkbookServiceFactory _WorkbookServiceFactory;

        public WorkbookService(IWorkbookServiceFactory workbookServiceFactory)
        {
            _WorkbookServiceFactory = workbookServiceFactory ?? throw new ArgumentNullException(nameof(workbookServiceFactory));
        }

        public async Task<IEnumerable<WorkingShiftModel>> GetWorkingShiftsAsync(DateTime fromDate, DateTime toDate, IEnumerable<string> departmentCodes, CancellationToken cancellationToken)
        {
            var handler = await _WorkbookServiceFactory.Create(cancellationToken);
            if (handler is null)
            {
                // Returns null (the default of the result type), not an empty sequence, so callers
                // must check for null before enumerating.
                return default;
            }

            return await handler.GetWorkingShiftsAsync(fromDate, toDate, departmentCodes, cancellationToken);
        }

        public async Task<WorkingShiftModel> GetWorkingShiftAsync(string shiftKey, CancellationToken cancellationToken)
        {
            var handler = await _WorkbookServiceFactory.Create(cancellationToken);
            if (handler is null)
            {
                // Null here means no handler was found. The caller cannot tell this apart from a
                // null returned by the handler itself.
                return default;
            }

            return await handler.GetWorkingShiftAsync(shiftKey, cancellationToken);
        }

        public async Task<IEnumerable<OffDutyEmployeeModel>> GetOffDutyEmployeesAsync(DateTime fromDate, DateTime toDate, IEnumerable<string> departmentCodes, bool includeAvailability, CancellationToken cancellationToken)
        {
            var handler = await _WorkbookServiceFactory.Create(cancellationToken);
            if (handler is null)
            {
                // Null here as well, not an empty sequence, when the factory supplies no handler.
                return default;
            }

            return await handler.GetOffDutyEmployeesAsync(fromDate, toDate, departmentCodes, includeAvailability, cancellationToken);
        }

        public async Task<bool> IsWorkbookAvailable(CancellationToken cancellationToken)
        {
            var handler = await _WorkbookServiceFactory.Create(cancellationToken);

            // With no handler, the && short-circuits, so the handler is never called and the
            // result is false.
            return handler != null && await handler.IsWorkbookAvailable(cancellationToken);
        }
    }
}
