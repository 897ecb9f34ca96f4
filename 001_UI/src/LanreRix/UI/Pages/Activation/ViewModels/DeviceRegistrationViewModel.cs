using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.ExtensionMethods;
using LanreRix.UI.BaseClasses.ComponentModel;

namespace LanreRix.UI.Pages.Activation.ViewModels;

/// <summary>
///     Choosing how to activate: scanning the employer's QR code or typing the web API address; and the help.
/// </summary>
public sealed class DeviceRegistrationViewModel : AppPageViewModel
{
    public DeviceRegistrationViewModel()
    {
        // The target page is named only by its type; no view model or parameter is passed, so each
        // page sets up its own.
        GoToScanQrPageCommand = Command(nameof(GoToScanQrPageCommand), async () => await Shell.Current.GoToAsync<QrCodeActivationPage>());
        GoToConnectManuallyCommand = Command(nameof(GoToConnectManuallyCommand), async () => await Shell.Current.GoToAsync<ManualConnectionPage>());
        GoToHelpPageCommand = Command(nameof(GoToHelpPageCommand), async () => await Shell.Current.GoToAsync<ActivationHelpPage>());
    }

    public ICommand GoToScanQrPageCommand { get; }

    public ICommand GoToConnectManuallyCommand { get; }

    public ICommand GoToHelpPageCommand { get; }

    /// <summary>
    ///     Leaving the page: the phone shows no snack bar here, so there is none to dismiss.
    /// </summary>
    public void DisposeSnack()
    {
    }
}
