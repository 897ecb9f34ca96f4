/*
 * Page code-behind that takes its view model through the constructor and runs its connect command
 * when text entry is completed.
 */
namespace LanreRix.UI.Pages.Activation;

using LanreRix.UI.BaseClasses.Pages;
using LanreRix.UI.Pages.Activation.ViewModels;

public partial class ManualConnectionPage : AppRootContentPage
{
    public ManualConnectionPage(ManualConnectionViewModel viewModel) : base(viewModel)
    {
        this.InitializeComponent();
    }

    private void Entry_OnCompleted(object sender, EventArgs e)
    {
        // Does nothing if the binding context is null or another type, or if the command can't
        // execute now.
        if (this.BindingContext is ManualConnectionViewModel viewModel && viewModel.ConnectCommand.CanExecute)
        {
            viewModel.ConnectCommand.Execute();
        }
    }
}
