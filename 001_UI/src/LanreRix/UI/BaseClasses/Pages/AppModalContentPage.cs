using LanreRix.UI.BaseClasses.ComponentModel;

namespace LanreRix.UI.BaseClasses.Pages;

/// <summary>
///     Base of the pages shown modally over the shell (creation and edit forms, agreements): the navigation passes their
///     view model.
/// </summary>
public class AppModalContentPage : AppContentPage
{
    public AppModalContentPage(AppPageViewModel viewModel)
        : base(viewModel)
    {
    }
}
