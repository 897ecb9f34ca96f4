/*
 * Reads the pasted QR text as JSON, checks that it names a company and a web API address, and
 * starts the activation with the customer code as routing id. Text that cannot be read, or that
 * lacks either field, shows the unrecognized-code help text as an alert instead.
 */
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.Resources;
using LanreRix.UI.BaseClasses.ComponentModel;
using LanreRix.UI.Pages.Activation.DomainModels;
using LanreRix.UI.Pages.Activation.Models;
using LanreRix.UI.Windows;
using Newtonsoft.Json;

namespace LanreRix.UI.Pages.Activation.ViewModels;

/// <summary>
///     Activating with the employer's QR code: the scanned text (a <see cref="QrCodeResult"/> as JSON) names the
///     company, its web API and its customer code (the routing id of the requests).
/// </summary>
public sealed class QrCodeActivationViewModel : AppPageViewModel
{
    private readonly ActivationDomainModel _DomainModel;
    private readonly IProperty<string> _ScannedText;

    public QrCodeActivationViewModel(ActivationDomainModel domainModel)
    {
        _DomainModel = domainModel ?? throw new ArgumentNullException(nameof(domainModel));
        _ScannedText = Property(nameof(ScannedText), string.Empty);

        // Enabled only when no work is running and the text is not blank. The content itself is
        // checked only when the command runs.
        ActivateCommand = Command(nameof(ActivateCommand), async () => await ProgressScopeAsync(ActivateAsync),
            () => !IsWorking && !string.IsNullOrWhiteSpace(_ScannedText.Value));
    }

    public string ScannedText
    {
        get => _ScannedText.Value;
        set => _ScannedText.Value = value;
    }

    public ICommand ActivateCommand { get; }

    private Task ActivateAsync()
    {
        var qrCode = ReadQrCode(_ScannedText.Value);
        // A null result covers both invalid JSON and the literal text null. A missing customer
        // code is not checked and goes on as the routing id.
        if (qrCode == null || string.IsNullOrWhiteSpace(qrCode.OnPremiseUrl) || string.IsNullOrWhiteSpace(qrCode.CompanyName))
        {
            AppDialogs.Alert(AppLocalization.HelpPage_DoNotRecognizeQrCodeContent, AppLocalization.HelpPage_DoNotRecognizeQrCodeHeader, AppLocalization.Command_Confirm);
            return Task.CompletedTask;
        }

        return _DomainModel.ActivateAsync(qrCode.CompanyName, qrCode.OnPremiseUrl, qrCode.CustomerCode, CancellationToken.None);
    }

    private static QrCodeResult? ReadQrCode(string text)
    {
        try
        {
            return JsonConvert.DeserializeObject<QrCodeResult>(text);
        }
        catch (JsonException)
        {
            return null;
        }
    }
}
