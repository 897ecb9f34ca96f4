/*
 * Page that passes its view model to the base page, then loads the controls declared in its XAML.
 */
using LanreRix.UI.BaseClasses.Pages;
using LanreRix.UI.Pages.Licenses.ViewModels;

namespace LanreRix.UI.Pages.Licenses;

public partial class LicensePage : AppContentPage
{
    public LicensePage(LicenseViewModel viewModel) : base(viewModel)
    {
        // Runs after the base constructor, so the view model is handed over before the controls
        // load.
        InitializeComponent();
    }
}
