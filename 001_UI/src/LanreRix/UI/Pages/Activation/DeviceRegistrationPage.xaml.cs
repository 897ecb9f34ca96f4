/*
 * Builds the page around its injected view model and dismisses that model's snack before default
 * back navigation runs.
 */
using LanreRix.UI.BaseClasses.Pages;
using LanreRix.UI.Pages.Activation.ViewModels;

namespace LanreRix.UI.Pages.Activation;

public partial class DeviceRegistrationPage : AppRootContentPage
{
    public DeviceRegistrationPage(DeviceRegistrationViewModel viewModel) : base(viewModel)
    {
        InitializeComponent();
    }
    protected override bool OnBackButtonPressed()
    {
        (BindingContext as DeviceRegistrationViewModel)?.DisposeSnack();
        return base.OnBackButtonPressed();
    }
}
