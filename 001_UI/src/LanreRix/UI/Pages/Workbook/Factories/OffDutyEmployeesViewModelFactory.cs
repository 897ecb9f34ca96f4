/*
 * Turns off-duty employee models into view models sorted by the employee name each view model
 * composes.
 */
using System.Collections.Generic;
using System.Linq;

using LanreRix.UI.Pages.Workbook.ViewModels;

using Galbemex.Wfm.LanreRix.Logic.Workbook.Models;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.UI.Pages.Workbook.Factories
{
    public sealed class OffDutyEmployeesViewModelFactory : IOffDutyEmployeesViewModelFactory
    {
        public IEnumerable<OffDutyEmployeeViewModel> Create(IOwnerContext ownerContext, IEnumerable<OffDutyEmployeeModel> offDutyEmployeeModels)
        {
            // Sorting comes after Select because the name is a view model property; ToList builds
            // every view model once.
            return offDutyEmployeeModels
                .Select(model => new OffDutyEmployeeViewModel(ownerContext, model))
                .OrderBy(viewModel => viewModel.EmployeeName)
                .ToList();
        }
    }
}
