/*
 * Reads workbook data: working shifts and off-duty employees over a date range filtered by
 * department codes, a single shift by its key, and whether the workbook is available. Every call
 * is asynchronous and takes a cancellation token.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.Workbook.Models;

namespace Galbemex.Wfm.LanreRix.Logic.Workbook;

public interface IWorkbookService
{
    Task<IEnumerable<WorkingShiftModel>> GetWorkingShiftsAsync(DateTime fromDate, DateTime toDate, IEnumerable<string> departmentCodes, CancellationToken cancellationToken);
    /// <summary>
    /// The result is nullable, so callers must handle null.
    /// </summary>
    Task<WorkingShiftModel?> GetWorkingShiftAsync(string shiftKey, CancellationToken cancellationToken);
    Task<IEnumerable<OffDutyEmployeeModel>> GetOffDutyEmployeesAsync(DateTime fromDate, DateTime toDate, IEnumerable<string> departmentCodes, bool includeAvailability, CancellationToken cancellationToken);
    Task<bool> IsWorkbookAvailable(CancellationToken cancellationToken);
}
