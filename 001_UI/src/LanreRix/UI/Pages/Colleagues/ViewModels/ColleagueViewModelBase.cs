/*
 * Common base that lets header rows and entry rows share one list, each supplying its own display
 * text.
 */
using Galbemex.Wfm.Mvvm;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.UI.Pages.Colleagues.ViewModels;

public abstract class ColleagueViewModelBase : ViewModelBase
{
    protected ColleagueViewModelBase(IOwnerContext ownerContext) : base(ownerContext)
    {
    }

	public abstract string DisplayName { get;}
}
