using LanreRix.UI.Pages.Activation.ViewModels;

namespace LanreRix.UI.Pages.Activation;

/// <summary>
///     The first page without an account: activation, the demo employer, or the app itself; and resetting the settings.
/// </summary>
public partial class WelcomePage : ContentPage
{
    public WelcomePage(WelcomePageViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
    }
}
