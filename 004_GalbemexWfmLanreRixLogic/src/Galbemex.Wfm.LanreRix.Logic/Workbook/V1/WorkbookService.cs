/*
 * Connects the V1 workbook data service to the shared workbook logic. WorkbookServiceBase does all
 * the work, turning data-service entities into models through the two injected factories.
 */
using Galbemex.Wfm.LanreRix.Data.Resources.Workbook.DataServices.V1;
using Galbemex.Wfm.LanreRix.Data.Resources.Workbook.Entities.V1;
using Galbemex.Wfm.LanreRix.Logic.Workbook.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Workbook.V1;

public sealed class WorkbookService : WorkbookServiceBase, IWorkbookService
{
    public WorkbookService(IWorkbookDataService workbookDataService, 
        IModelFactory<WorkingShiftEntity, WorkingShiftModel> workingShiftModelFactory, 
        IModelFactory<OffDutyEmployeeEntity, OffDutyEmployeeModel> offDutyEmployeeModelFactory) 
        : base(workbookDataService, workingShiftModelFactory, offDutyEmployeeModelFactory)
    {
    }
}
