/*
 * Shared base for the PIN code page models that wraps a settings service and two biometric
 * services behind one object. Pages use it to ask whether fingerprint or face recognition is
 * allowed and whether the hardware is present, to run a biometric check, and to read or write the
 * stored biometric option. Every method forwards to one of the three services fixed at
 * construction, and the object holds no other state besides the settable flag.
 */
using LanreRix.Services.Settings;
using Galbemex.Wfm.LanreRix.Logic.Enums;
using Galbemex.Wfm.LanreRix.Logic.Services.Biometry;

namespace LanreRix.UI.Pages.PinCode.DomainModels;

public class PinCodeBaseDomainModel
{
    public virtual bool OnlyAllowPinCodeVerification { get; set; }

    private readonly IAppSettingsService _SettingService;
    private readonly IBiometricVerificationService _BiometricVerificationService;
    private readonly IBiometricAvailabilityService _BiometricAvailabilityService;
    /// <summary>
    /// All three services are required, and a null argument throws ArgumentNullException before the
    /// object exists, so the forwarding members below never need null checks.
    /// </summary>
    public PinCodeBaseDomainModel(IAppSettingsService settingService, IBiometricVerificationService biometricVerificationService, IBiometricAvailabilityService biometricAvailabilityService)
    {
        _SettingService = settingService ?? throw new ArgumentNullException(nameof(settingService));
        _BiometricVerificationService = biometricVerificationService ?? throw new ArgumentNullException(nameof(biometricVerificationService));
        _BiometricAvailabilityService = biometricAvailabilityService ?? throw new ArgumentNullException(nameof(biometricAvailabilityService));
    }

    /// <summary>
    /// The allowed checks take the caller's token, while the hardware checks below take none.
    /// </summary>
    public Task<bool> GetFingerprintIsAllowedAsync(CancellationToken cancellationToken) => _BiometricAvailabilityService.GetFingerprintIsAllowedByCurrentCompanyAsync(cancellationToken);

    public Task<bool> GetFaceRecognitionIsAllowedAsync(CancellationToken cancellationToken) => _BiometricAvailabilityService.GetFaceRecognitionIsAllowedByCurrentCompanyAsync(cancellationToken);

    public Task<bool> GetFingerprintIsAvailableAsync() => _BiometricAvailabilityService.GetIsFingerprintHardwareAvailableAsync();
    public Task<bool> GetFaceRecognitionIsAvailableAsync() => _BiometricAvailabilityService.GetIsFaceRecognitionHardwareAvailableAsync();

    /// <summary>
    /// This passes CancellationToken.None, so a started authentication cannot be cancelled through
    /// this model.
    /// </summary>
    public Task<BiometricAuthenticationResult> VerifyBiometricAuthenticationAsync() => _BiometricVerificationService.AuthenticateAsync(CancellationToken.None);

    public Task<BiometricAuthenticationResult> VerifySpecificBiometricTypeAsync(BiometricMethods biometricMethod) => _BiometricVerificationService.AuthenticateBiometricMethodAsync(biometricMethod, CancellationToken.None);

    public BiometricOptions GetAppSettingsBiometricType() => _SettingService.BiometricOption;

    /// <summary>
    /// The option is written straight to the settings service, and nothing is validated here.
    /// </summary>
    public void UpdateAppSettingsBiometricType(BiometricOptions biometricMethod) => _SettingService.BiometricOption = biometricMethod;

}
