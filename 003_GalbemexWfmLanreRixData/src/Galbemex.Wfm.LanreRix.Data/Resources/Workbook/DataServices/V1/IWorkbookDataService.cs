/*
 * Reads working shifts in a date range for a set of departments, or a single shift by key, and
 * lists off-duty employees for the same kind of range and departments.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Resources.Workbook.Entities.V1 ;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Workbook.DataServices.V1;

public interface IWorkbookDataService
{

    Task<Result<IEnumerable<WorkingShiftEntity>>> GetWorkingShiftsAsync(DateTime fromDate, DateTime toDate, IEnumerable<string> departmentCodes, CancellationToken cancellationToken);
    Task<Result<WorkingShiftEntity>> GetWorkingShiftAsync(string shiftKey, CancellationToken cancellationToken);
    /// <summary>
    /// Takes the same date range and department codes as GetWorkingShiftsAsync, plus an
    /// includeAvailability flag.
    /// </summary>
    Task<Result<IEnumerable<OffDutyEmployeeEntity>>> GetOffDutyEmployeesAsync(DateTime fromDate, DateTime toDate, IEnumerable<string> departmentCodes, bool includeAvailability, CancellationToken cancellationToken);
}
