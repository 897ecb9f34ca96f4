using Galbemex.Wfm.Mvvm;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.UI.BaseClasses.ComponentModel;

/// <summary>
///     Base of the app's view models (list rows and other parts of a page); the view model that a page binds to derives
///     from <see cref="AppPageViewModel" />.
/// </summary>
public abstract class AppViewModelBase : ViewModelBase
{
    protected AppViewModelBase(IOwnerContext ownerContext = null)
        : base(ownerContext)
    {
    }
}
