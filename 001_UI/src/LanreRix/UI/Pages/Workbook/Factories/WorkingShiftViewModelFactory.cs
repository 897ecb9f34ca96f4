/*
 * Turns working shift models into view models ordered by their column's sort order, then by start
 * time.
 */
using System.Collections.Generic;
using System.Linq;

using LanreRix.UI.Pages.Workbook.ViewModels;

using Galbemex.Wfm.LanreRix.Logic.Workbook.Models;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.UI.Pages.Workbook.Factories
{
    public sealed class WorkingShiftViewModelFactory : IWorkingShiftViewModelFactory
    {
        public IEnumerable<WorkingShiftViewModel> Create(IOwnerContext ownerContext, IEnumerable<WorkingShiftModel> workingShiftModels)
        {
            // A shift without a column gets a null key, which the default comparer sorts first;
            // ties on both keys keep input order.
            return workingShiftModels
                .OrderBy(model => model.Column?.SortOrder)
                .ThenBy(model => model.Start)
                .Select(model => new WorkingShiftViewModel(ownerContext, model))
                .ToList();
        }
    }
}
