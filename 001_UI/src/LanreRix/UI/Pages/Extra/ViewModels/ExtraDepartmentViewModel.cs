/*
 * Department choice for the extra request form. It has a required code, a display name that falls
 * back to the name when empty, and the project visibility that decides whether projects are shown
 * and required.
 */
using Galbemex.Wfm.LanreRix.Logic.Extra.Enums;
using Galbemex.Wfm.Mvvm;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.UI.Pages.Extra.ViewModels;

public sealed class ExtraDepartmentViewModel : ViewModelBase
{
    public ExtraDepartmentViewModel(IOwnerContext ownerContext, string code, string name, string displayName, ProjectVisibility projectVisibility) : base(ownerContext)
    {
        Code = code ?? throw new ArgumentNullException(nameof(code));
        Name = name;
        DisplayName = string.IsNullOrEmpty(displayName) ? name : displayName;
        ProjectVisibility = projectVisibility;
    }

    public string Code { get; }
    public string Name { get; }
    public string DisplayName { get; }
    public ProjectVisibility ProjectVisibility { get; }

    public override string ToString() => DisplayName;
}
