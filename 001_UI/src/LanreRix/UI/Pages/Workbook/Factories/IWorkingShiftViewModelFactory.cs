/*
 * Contract turning working shift models into WorkingShiftViewModel instances for a given owner
 * context, with the concrete types fixed rather than generic.
 */
using System.Collections.Generic;

using LanreRix.UI.Pages.Workbook.ViewModels;

using Galbemex.Wfm.LanreRix.Logic.Workbook.Models;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.UI.Pages.Workbook.Factories
{
    public interface IWorkingShiftViewModelFactory
    {
        IEnumerable<WorkingShiftViewModel> Create(IOwnerContext ownerContext, IEnumerable<WorkingShiftModel> workingShiftModels);
    }
}
