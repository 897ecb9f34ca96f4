/*
 * Hands the injected HelpViewModel to the AppRootContentPage base constructor, then builds the
 * page's generated components.
 */
using LanreRix.Resources;
using LanreRix.UI.Pages.Activation.ViewModels;

namespace LanreRix.UI.Pages.Activation;

public partial class ActivationHelpPage : BaseClasses.Pages.AppRootContentPage
{
    public ActivationHelpPage(HelpViewModel viewModel) : base(viewModel)
    {
        // This runs only after the base constructor has finished with the view model.
        InitializeComponent();
    }
}
