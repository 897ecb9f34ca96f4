using LanreRix.Resources;
using LanreRix.UI.Pages.Activation.ViewModels;
using Galbemex.Wfm.LanreRix.Logic.Theming.Entities;

namespace LanreRix.UI.Pages.Activation;

public partial class ActivationHelpPage : BaseClasses.Pages.AppRootContentPage
{
    public ActivationHelpPage(HelpViewModel viewModel) : base(viewModel)
    {
        InitializeComponent();
    }
}
