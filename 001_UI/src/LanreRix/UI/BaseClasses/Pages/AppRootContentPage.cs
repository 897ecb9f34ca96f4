using LanreRix.UI.BaseClasses.ComponentModel;

namespace LanreRix.UI.BaseClasses.Pages;

/// <summary>
///     Base of the pages that stand at the root of a navigation (the activation pages): their view model comes from the
///     service provider with the page.
/// </summary>
public class AppRootContentPage : AppContentPage
{
    public AppRootContentPage(AppPageViewModel viewModel)
        : base(viewModel)
    {
    }
}
