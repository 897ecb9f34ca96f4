/*
 * Copies each department model's code, names and tree code into a view model; ToList creates them
 * once, so enumerating the result again yields the same instances.
 */
using System.Collections.Generic;
using Galbemex.Wfm.LanreRix.Logic.Absence.Models;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.UI.Pages.Absence.ViewModels;
using LanreRix.UI.Pages.Common.Factories;

namespace LanreRix.UI.Pages.Absence.Factories;

public sealed class AbsenceDepartmentViewModelFactory : IViewModelFactory<AbsenceDepartmentModel, AbsenceDepartmentViewModel>
{
    public IEnumerable<AbsenceDepartmentViewModel> CreateViewModels(IOwnerContext ownerContext, IEnumerable<AbsenceDepartmentModel> models)
        => models.Select(p => new AbsenceDepartmentViewModel(ownerContext, p.Code, p.Name, p.ShortName, p.DisplayName, p.TreeCode)).ToList();
}
