using LanreRix.UI.BaseClasses.Pages;
using LanreRix.UI.Pages.Activation.ViewModels;

namespace LanreRix.UI.Pages.Activation;

/// <summary>
///     Activation with the employer's QR code. Stands in for the camera's QR scan, which plain .NET has not: the
///     scanned text is typed in.
/// </summary>
public partial class QrCodeActivationPage : AppRootContentPage
{
    /// <summary>
    /// The view model comes from the caller and is passed to the root page base.
    /// </summary>
    public QrCodeActivationPage(QrCodeActivationViewModel viewModel) : base(viewModel)
    {
        InitializeComponent();
    }
}
