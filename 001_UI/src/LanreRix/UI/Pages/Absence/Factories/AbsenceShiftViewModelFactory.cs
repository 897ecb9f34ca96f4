/*
 * Keeps only planned shifts that allow an absence request and wraps each in a view model; a shift
 * whose IsAbsenceRequestAvailable is false never reaches the list.
 */
using System.Collections.Generic;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.UI.Pages.Absence.ViewModels;
using LanreRix.UI.Pages.Common.Factories;

namespace LanreRix.UI.Pages.Absence.Factories;

public sealed class AbsenceShiftViewModelFactory : IViewModelFactory<PlannedShiftEventModelBase, AbsenceRequestPlannedShiftViewModel>
{
    public IEnumerable<AbsenceRequestPlannedShiftViewModel> CreateViewModels(IOwnerContext ownerContext, IEnumerable<PlannedShiftEventModelBase> models)
        => models.Where(p => p.IsAbsenceRequestAvailable).Select(p => new AbsenceRequestPlannedShiftViewModel(ownerContext, p)).ToList();
}
