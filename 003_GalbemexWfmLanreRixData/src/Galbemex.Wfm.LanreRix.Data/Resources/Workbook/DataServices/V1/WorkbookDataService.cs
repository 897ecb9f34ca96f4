/*
 * Reads workbook schedule data through the GetAsync inherited from AppDataServiceBase, which is
 * built from the injected IAppDataServiceFactory. Each method builds a route under
 * api/v1/WorkSchedule and, for the date-range queries, an anonymous parameter object. It then
 * returns the base call's Task of a LanguageExt Result unchanged, so the caller sees success or
 * failure in that Result; nothing here handles it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;
using Galbemex.Wfm.LanreRix.Data.Resources.Workbook.Entities.V1;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Workbook.DataServices.V1;

public sealed class WorkbookDataService : AppDataServiceBase, IWorkbookDataService
{
    public WorkbookDataService(IAppDataServiceFactory dataServiceFactory)
        : base(dataServiceFactory)
    {
    }

    public Task<Result<IEnumerable<WorkingShiftEntity>>> GetWorkingShiftsAsync(
        DateTime fromDate,
        DateTime toDate,
        IEnumerable<string> departmentCodes,
        CancellationToken cancellationToken)
    {
        // Codes are joined with commas, so ["A1","B2"] is sent as "A1,B2". A null sequence makes
        // string.Join throw ArgumentNullException before any request starts.
        var commaSeparatedDepartmentCodes = string.Join(",", departmentCodes);
        return GetAsync<IEnumerable<WorkingShiftEntity>>("api/v1/WorkSchedule/workingShifts",
                                                        cancellationToken,
                                                               new
                                                               {
                                                                    fromDate = fromDate.Date, 
                                                                    toDate = toDate.Date, 
                                                                    departmentCodes = commaSeparatedDepartmentCodes 
                                                               });
    }

    public Task<Result<WorkingShiftEntity>> GetWorkingShiftAsync(string shiftKey, CancellationToken cancellationToken)
    {
        // The key text is appended as given, as the last path segment of the route.
        var url = "api/v1/WorkSchedule/shift/" + shiftKey;
        return GetAsync<WorkingShiftEntity>(url, cancellationToken);
    }

    public Task<Result<IEnumerable<OffDutyEmployeeEntity>>> GetOffDutyEmployeesAsync(DateTime fromDate,
        DateTime toDate,
        IEnumerable<string> departmentCodes,
        bool includeAvailability,
        CancellationToken cancellationToken)
    {
        var commaSeparatedDepartmentCodes = string.Join(",", departmentCodes);
        // Builds the same range parameters as GetWorkingShiftsAsync, but sends them to the
        // offDutyEmployees route.
        return GetAsync<IEnumerable<OffDutyEmployeeEntity>>("api/v1/WorkSchedule/offDutyEmployees",
            cancellationToken,
            new
            {
                fromDate = fromDate.Date, 
                toDate = toDate.Date, 
                departmentCodes = commaSeparatedDepartmentCodes 
            });
    }
}
