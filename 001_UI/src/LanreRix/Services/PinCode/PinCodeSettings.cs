/*
 * Keeps the PIN code state in two stores. The PIN code hash and the biometric option go through
 * the app settings service, while the wrong-attempt count and the delay timestamp go straight to
 * MAUI Preferences under their own keys. Setting or removing a PIN code resets the wrong-attempt
 * count to zero, and removing it also clears the biometric option. Whether a PIN code is required
 * is taken from the selected account first, then from the feature settings.
 */
using Galbemex.Wfm.LanreRix.Logic.Config;
using Galbemex.Wfm.LanreRix.Logic.Enums;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore;
using Galbemex.Wfm.LanreRix.Logic.Services.PinCode;
using LanreRix.Services.Security;
using LanreRix.Services.Settings;
using Microsoft.Maui.Storage;

namespace LanreRix.Services.PinCode;

/// <summary>
///     The PIN code (kept as its SHA-256 hash in the app settings), the biometric option, and the count and delay of
///     wrong PIN codes, kept in the phone's preferences.
/// </summary>
public sealed class PinCodeSettings : IPinCodeSettings
{
    private const string InvalidPinCodeFailCountKey = "InvalidPinCodeFailCount";
    private const string InvalidPinCodeDelayUntilKey = "InvalidPinCodeDelayUntil";

    private readonly IAppSettingsService _AppSettingsService;
    private readonly ICryptographyService _CryptographyService;
    private readonly IAccountService _AccountService;
    private readonly IConfigService _ConfigService;

    public PinCodeSettings(IAppSettingsService appSettingsService, ICryptographyService cryptographyService, IAccountService accountService, IConfigService configService)
    {
        _AppSettingsService = appSettingsService ?? throw new ArgumentNullException(nameof(appSettingsService));
        _CryptographyService = cryptographyService ?? throw new ArgumentNullException(nameof(cryptographyService));
        _AccountService = accountService ?? throw new ArgumentNullException(nameof(accountService));
        _ConfigService = configService ?? throw new ArgumentNullException(nameof(configService));
    }

    public async Task<bool> IsPinCodeRequiredAsync(CancellationToken cancellationToken)
    {
        // A company that requires the PIN code decides this without asking the config service; a
        // missing selected account falls through to the feature settings.
        if (_AccountService.GetSelectedAccount()?.CompanyRequiresPinCode == true)
        {
            return true;
        }

        var featureSettings = await _ConfigService.GetFeatureSettingsAsync(cancellationToken);
        // Missing feature settings count as not required.
        return featureSettings?.IsPinCodeRequired ?? false;
    }

    public void SetPinCode(string pinCode)
    {
        // Only the SHA-256 hash is stored, so the plain PIN code never reaches the preferences.
        _AppSettingsService.PinCode = _CryptographyService.ComputeSha256Hash(pinCode);
        SetInvalidPinCodeFailCount(0);
    }

    public void RemovePinCode()
    {
        _AppSettingsService.PinCode = string.Empty;
        _AppSettingsService.BiometricOption = BiometricOptions.None;
        SetInvalidPinCodeFailCount(0);
    }

    /// <summary>
    /// An empty string means no PIN code, which is exactly what RemovePinCode writes.
    /// </summary>
    public bool GetPinCodeIsCreated() => !string.IsNullOrEmpty(_AppSettingsService.PinCode);

    public BiometricOptions GetBiometricOption() => _AppSettingsService.BiometricOption;

    public void SetBiometricMethod(BiometricOptions method) => _AppSettingsService.BiometricOption = method;

    /// <summary>
    /// The delay is stored as UTC ticks; with no stored value it reads 0 ticks, which is
    /// DateTime.MinValue in UTC and so lies in the past.
    /// </summary>
    public DateTime GetInvalidPinCodeDelayUntilTimestamp() => new(Preferences.Get(InvalidPinCodeDelayUntilKey, 0L), DateTimeKind.Utc);

    public DateTime SetInvalidPinCodeDelayUntilTimestamp(DateTime delayUntilTimestamp)
    {
        // The value is converted to UTC before its ticks are stored, so reading it back as
        // DateTimeKind.Utc gives the same moment. An Unspecified time is treated as local by
        // ToUniversalTime. The method returns its argument unchanged, not the UTC value.
        Preferences.Set(InvalidPinCodeDelayUntilKey, delayUntilTimestamp.ToUniversalTime().Ticks);
        return delayUntilTimestamp;
    }

    public int GetInvalidPinCodeFailCount() => Preferences.Get(InvalidPinCodeFailCountKey, 0);

    public void SetInvalidPinCodeFailCount(int pinCodeFailCount) => Preferences.Set(InvalidPinCodeFailCountKey, pinCodeFailCount);
}
