/*
 * Model for the PIN creation page. It adds a page callback and a way to store a newly chosen PIN
 * through the PIN code settings service to the base biometric helpers.
 */
using LanreRix.Services.Settings;
using Galbemex.Wfm.LanreRix.Logic.Services.Biometry;
using Galbemex.Wfm.LanreRix.Logic.Services.PinCode;

namespace LanreRix.UI.Pages.PinCode.DomainModels;

public sealed class PinCodeCreationDomainModel : PinCodeBaseDomainModel
{
    public Action<bool> PageCallbackAction { get; set; }

    private readonly IPinCodeSettings _PinCodeSettings;

    public PinCodeCreationDomainModel(IAppSettingsService settingService, IPinCodeSettings pinCodeSettings, IBiometricVerificationService biometricVerificationService, IBiometricAvailabilityService biometricAvailabilityService) : base(settingService, biometricVerificationService, biometricAvailabilityService)
    {
        _PinCodeSettings = pinCodeSettings ?? throw new ArgumentNullException(nameof(pinCodeSettings));
    }

    /// <summary>
    /// The string is handed to SetPinCode as received, and this model does no checking of its own.
    /// </summary>
    public void UpdateAppSettingPinCode(string pinCode) => _PinCodeSettings.SetPinCode(pinCode);
}
