/*
 * Maps overtime code models to reason code view models by key, code and name, built into a list
 * once. The request base also passes project models through it.
 */
using System.Collections.Generic;
using Galbemex.Wfm.LanreRix.Logic.Extra.Models;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.UI.Pages.Common.Factories;
using LanreRix.UI.Pages.Extra.ViewModels;

namespace LanreRix.UI.Pages.Extra.Factories;

public sealed class ExtraOvertimeCodeViewModelFactory : IViewModelFactory<ExtraOvertimeCodeModel, ReasonCodeViewModel>
{
    public IEnumerable<ReasonCodeViewModel> CreateViewModels(IOwnerContext ownerContext, IEnumerable<ExtraOvertimeCodeModel> models)
        => models.Select(p => new ReasonCodeViewModel(ownerContext, p.Key, p.Code, p.Name)).ToList();
}
