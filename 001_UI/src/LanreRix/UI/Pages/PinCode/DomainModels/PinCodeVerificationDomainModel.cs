/*
 * Model for the PIN verification page. On top of the base biometric helpers, it exposes the app's
 * authorization state, the stored PIN value, SHA-256 hash checking, navigation to the
 * forgotten-PIN page, the stored count of failed attempts and the time until which entry is
 * delayed. The page reports its outcome through PageCallbackAction, which
 * ExecutePageCallbackAction invokes. Every read and write goes straight to an injected service, so
 * values persist wherever those services keep them.
 */
using LanreRix.ExtensionMethods;
using LanreRix.Pages;
using LanreRix.Services.Security;
using LanreRix.Services.Settings;
using Galbemex.Wfm.LanreRix.Logic.Enums;
using Galbemex.Wfm.LanreRix.Logic.Services.Biometry;
using Galbemex.Wfm.LanreRix.Logic.Services.PinCode;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.Enums;

namespace LanreRix.UI.Pages.PinCode.DomainModels;

public sealed class PinCodeVerificationDomainModel : PinCodeBaseDomainModel
{
    /// <summary>
    /// Whoever opens the page sets this, and if it is left null, ExecutePageCallbackAction does
    /// nothing.
    /// </summary>
    public Action<VerificationResult> PageCallbackAction { get; set; }

    private readonly IAppStates _AppStates;
    /// <summary>
    /// This is the same instance that is passed to the base, kept here because the base field is
    /// private.
    /// </summary>
    private readonly IAppSettingsService _SettingService;
    private readonly ICryptographyService _CryptographyService;
    private readonly IPinCodeSettings _PinCodeSettings;

    /// <summary>
    /// Each argument is required, and a null throws ArgumentNullException, with the base
    /// constructor checking its three first.
    /// </summary>
    public PinCodeVerificationDomainModel(IAppStates appState, IAppSettingsService settingService, IPinCodeSettings pinCodeSettings, ICryptographyService cryptographyService, IBiometricVerificationService biometricVerificationService, IBiometricAvailabilityService biometricAvailabilityService) : base(settingService, biometricVerificationService, biometricAvailabilityService)
    {
        _AppStates = appState ?? throw new ArgumentNullException(nameof(appState));
        _SettingService = settingService ?? throw new ArgumentNullException(nameof(settingService));
        _PinCodeSettings = pinCodeSettings ?? throw new ArgumentNullException(nameof(pinCodeSettings));
        _CryptographyService = cryptographyService ?? throw new ArgumentNullException(nameof(cryptographyService));
    }

    /// <summary>
    /// This is true only when the current app state equals AppState.Unauthorized, and any other
    /// state gives false.
    /// </summary>
    public bool IsUnauthorized => _AppStates.CurrentState == AppState.Unauthorized;

    public string GetAppSettingsPinCode() => _SettingService.PinCode;

    /// <summary>
    /// Argument order matters: the plain value comes first and the hash second.
    /// </summary>
    public bool VerifySha256Hash(string value, string hash) => _CryptographyService.VerifySha256Hash(value, hash);

    public void ExecutePageCallbackAction(VerificationResult result) => PageCallbackAction?.Invoke(result);

    /// <summary>
    /// Navigation is started without being awaited, so this returns before the page change
    /// completes.
    /// </summary>
    public void ShowForgottenPinCodePage() => Shell.Current.GoToAsync<ForgottenPinCodePage>(null);

    #region Delay until timestamp

    /// <summary>
    /// Method gets the current biometric option
    /// </summary>
    /// <returns><see cref="BiometricOptions"/></returns>
    public BiometricOptions GetBiometricOption() => _PinCodeSettings.GetBiometricOption();

    /// <summary>
    /// Method gets the last known pin code delay until timestamp
    /// </summary>
    public DateTime GetInvalidPinCodeDelayUntilTimestamp() => _PinCodeSettings.GetInvalidPinCodeDelayUntilTimestamp();

    /// <summary>
    /// Method updates last known pin code delay until timestamp
    /// </summary>
    public DateTime SetInvalidPinCodeDelayUntilTimestamp(DateTime delayUntilTimestamp) => _PinCodeSettings.SetInvalidPinCodeDelayUntilTimestamp(delayUntilTimestamp);

    /// <summary>
    /// Method gets the current invalid pin code fail attempts
    /// </summary>
    public int GetInvalidPinCodeFailCount() => _PinCodeSettings.GetInvalidPinCodeFailCount();

    /// <summary>
    /// Method stores the current invalid pin code fail attempts
    /// </summary>
    public void SetInvalidPinCodeFailCount(int pinCodeFailCount) => _PinCodeSettings.SetInvalidPinCodeFailCount(pinCodeFailCount);

    #endregion
}
