using LanreRix.UI.BaseClasses.Pages;
using LanreRix.UI.Pages.Activation.ViewModels;

namespace LanreRix.UI.Pages.Activation;

/// <summary>
///     Activation with the employer's QR code; the phone has no camera here, so the scanned text is given as input.
/// </summary>
public partial class QrCodeActivationPage : AppRootContentPage
{
    public QrCodeActivationPage(QrCodeActivationViewModel viewModel) : base(viewModel)
    {
        InitializeComponent();
    }
}
