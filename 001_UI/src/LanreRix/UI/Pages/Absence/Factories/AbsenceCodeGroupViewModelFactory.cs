/*
 * Makes one group view model per model from its key, name and type; ToList creates them at once,
 * so enumerating the result twice returns the same instances.
 */
using System.Collections.Generic;
using Galbemex.Wfm.LanreRix.Logic.Absence.Models;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.UI.Pages.Absence.ViewModels;
using LanreRix.UI.Pages.Common.Factories;

namespace LanreRix.UI.Pages.Absence.Factories;

public sealed class AbsenceCodeGroupViewModelFactory : IViewModelFactory<AbsenceCodeGroupModel, AbsenceCodeGroupViewModel>
{
    public IEnumerable<AbsenceCodeGroupViewModel> CreateViewModels(IOwnerContext ownerContext, IEnumerable<AbsenceCodeGroupModel> models)
        => models.Select(p => new AbsenceCodeGroupViewModel(ownerContext, p.Key, p.Name, p.Type)).ToList();
}
