using LanreRix.Services.Navigation;
using LanreRix.UI.BaseClasses.Pages;
using LanreRix.UI.Pages.PinCode.DomainModels;
using LanreRix.UI.Pages.PinCode.ViewModels;
using Galbemex.Wfm.LanreRix.ServiceLayer.Enums;

namespace LanreRix.UI.Pages.PinCode;

/// <summary>
///     Unlocking with the PIN code or biometrics. Reached at the app's start (then a verified user goes on to the main
///     content) or given its view model by the PIN code presenter.
/// </summary>
public partial class PinCodeVerificationPage : AppModalContentPage
{
    public PinCodeVerificationPage(PinCodeVerificationDomainModel domainModel, IAppNavigationFlowService navigationFlowService)
        : base(CreateStartViewModel(domainModel, navigationFlowService))
    {
        InitializeComponent();
    }

    // The back button closes the page only where it may be closed, as its close button does; else it stays open.
    protected override bool OnBackButtonPressed()
    {
        if (BindingContext is PinCodeVerificationViewModel { CanBeClosed: true } viewModel)
        {
            viewModel.NavigateBackCommand.Execute();
        }

        return true;
    }

    private static PinCodeVerificationViewModel CreateStartViewModel(PinCodeVerificationDomainModel domainModel, IAppNavigationFlowService navigationFlowService)
    {
        domainModel.PageCallbackAction = async result =>
        {
            if (result != VerificationResult.Cancelled)
            {
                await navigationFlowService.GoToMainContentPageAsync();
            }
        };

        return new PinCodeVerificationViewModel(domainModel, canBeClosed: false, ignoreTooManyAttemptsDelay: false);
    }
}
