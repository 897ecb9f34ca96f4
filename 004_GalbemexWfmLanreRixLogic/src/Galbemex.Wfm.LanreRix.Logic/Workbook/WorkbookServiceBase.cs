/*
 * Shared logic for the versioned workbook services. Each read method awaits the data service, then
 * gives the raw result and a conversion lambda to HandleResult, inherited from RestServiceBase.
 * The lambda turns the entity payload into models through the matching factory. The data service
 * and both factories are required at construction and kept for the object's lifetime.
 * IsWorkbookAvailable does not contact the data service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Data.Resources.Workbook.DataServices.V1;
using Galbemex.Wfm.LanreRix.Data.Resources.Workbook.Entities.V1;
using Galbemex.Wfm.LanreRix.Logic.Common;
using Galbemex.Wfm.LanreRix.Logic.Workbook.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Workbook;

public abstract class WorkbookServiceBase : RestServiceBase
{
    private readonly IWorkbookDataService _WorkbookDataService;
    private readonly IModelFactory<WorkingShiftEntity, WorkingShiftModel> _WorkingShiftModelFactory;
    private readonly IModelFactory<OffDutyEmployeeEntity, OffDutyEmployeeModel> _OffDutyEmployeeModelFactory;

    /// <summary>
    /// Throws ArgumentNullException for any missing dependency. Because the fields are readonly and
    /// assigned only here, a constructed instance never holds a null collaborator.
    /// </summary>
    protected WorkbookServiceBase(IWorkbookDataService workbookDataService, IModelFactory<WorkingShiftEntity, WorkingShiftModel> workingShiftModelFactory, IModelFactory<OffDutyEmployeeEntity, OffDutyEmployeeModel> offDutyEmployeeModelFactory)
    {
        _WorkbookDataService = workbookDataService ?? throw new ArgumentNullException(nameof(workbookDataService));
        _WorkingShiftModelFactory = workingShiftModelFactory ?? throw new ArgumentNullException(nameof(workingShiftModelFactory));
        _OffDutyEmployeeModelFactory = offDutyEmployeeModelFactory ?? throw new ArgumentNullException(nameof(offDutyEmployeeModelFactory));
    }

    public async Task<IEnumerable<WorkingShiftModel>> GetWorkingShiftsAsync(DateTime fromDate, DateTime toDate, IEnumerable<string> departmentCodes, CancellationToken cancellationToken)
    {
        var result = await _WorkbookDataService.GetWorkingShiftsAsync(fromDate, toDate, departmentCodes, cancellationToken);

        // The lambda receives the payload from HandleResult and maps the whole collection with one
        // factory call.
        return HandleResult(result, value =>
        {
            return _WorkingShiftModelFactory.CreateModels(value);
        });
    }

    public async Task<WorkingShiftModel> GetWorkingShiftAsync(string shiftKey, CancellationToken cancellationToken)
    {
        var result = await _WorkbookDataService.GetWorkingShiftAsync(shiftKey, cancellationToken);

        return HandleResult(result, value =>
        {
            // Wraps the single entity in a one-element array so the collection factory can be
            // reused. FirstOrDefault then returns the mapped model, or null if the factory
            // produced nothing.
            return _WorkingShiftModelFactory.CreateModels(new[] { value }).FirstOrDefault();
        });
    }

    public async Task<IEnumerable<OffDutyEmployeeModel>> GetOffDutyEmployeesAsync(DateTime fromDate, DateTime toDate, IEnumerable<string> departmentCodes, bool includeAvailability, CancellationToken cancellationToken)
    {
        // includeAvailability only goes to the data service, and the mapping below does not look
        // at it.
        var result = await _WorkbookDataService.GetOffDutyEmployeesAsync(fromDate, toDate, departmentCodes, includeAvailability, cancellationToken);
        return HandleResult(result, value =>
        {
            return _OffDutyEmployeeModelFactory.CreateModels(value);
        });
    }

    public Task<bool> IsWorkbookAvailable(CancellationToken cancellationToken)
    {
        // Always reports the workbook as available without doing any I/O. For handlers built on
        // this base, the outer WorkbookService check therefore depends only on whether its factory
        // returned a handler.
        return Task.FromResult(true);
    }
}
