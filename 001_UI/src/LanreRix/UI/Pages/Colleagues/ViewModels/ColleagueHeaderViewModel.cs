/*
 * Provides a group heading row for the colleague list; its display name is the group letter given
 * at construction, held in a bindable property.
 */
using Galbemex.Wfm.Mvvm;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.UI.Pages.Colleagues.ViewModels;

public sealed class ColleagueHeaderViewModel: ColleagueViewModelBase
{
    private readonly IProperty<string> _DisplayName;

    public ColleagueHeaderViewModel(IOwnerContext ownerContext, string groupLetter) : base(ownerContext)
    {
        _DisplayName = Property<string>(nameof(DisplayName), groupLetter);
    }
    public override string DisplayName => _DisplayName.Value;
}
