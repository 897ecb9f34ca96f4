/*
 * Maps each extra department model to a view model with its code, name, display name and project
 * visibility. The result is built into a list once, so enumerating it again gives the same
 * instances.
 */
using System.Collections.Generic;
using Galbemex.Wfm.LanreRix.Logic.Extra.Models;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.UI.Pages.Common.Factories;
using LanreRix.UI.Pages.Extra.ViewModels;

namespace LanreRix.UI.Pages.Extra.Factories;

public sealed class ExtraDepartmentViewModelFactory : IViewModelFactory<ExtraDepartmentModel, ExtraDepartmentViewModel>
{
    public IEnumerable<ExtraDepartmentViewModel> CreateViewModels(IOwnerContext ownerContext, IEnumerable<ExtraDepartmentModel> models)
        => models.Select(p => new ExtraDepartmentViewModel(ownerContext, p.Code, p.Name, p.DisplayName, p.ProjectVisibility)).ToList();
}
