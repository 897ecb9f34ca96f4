using LanreRix.UI.BaseClasses.Pages;
using LanreRix.UI.Pages.PinCode.ViewModels;

namespace LanreRix.UI.Pages.PinCode;

public partial class PinCodeCreationPage : AppModalContentPage
{
    public PinCodeCreationPage() : base(null) => InitializeComponent();

    // The back button closes the page only where it may be closed, as its close button does; else it stays open.
    protected override bool OnBackButtonPressed()
    {
        if (BindingContext is PinCodeCreationViewModel { CanBeClosed: true } viewModel)
        {
            viewModel.NavigateBackCommand.Execute();
        }

        return true;
    }
}
