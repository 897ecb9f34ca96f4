/*
 * Declares the app settings as read-write properties, plus one call that clears them all. An empty
 * PinCode means no PIN code.
 */
using Galbemex.Wfm.LanreRix.Logic.Enums;

namespace LanreRix.Services.Settings;

/// <summary>
///     The app's settings on this phone.
/// </summary>
public interface IAppSettingsService
{
    bool AcceptedUserPolicyAgreement { get; set; }
    bool AcceptedAnonymousLogging { get; set; }
    bool PromptedWithAnonymousLogging { get; set; }
    string SelectedStartupPage { get; set; }
    string SelectedCulture { get; set; }
    string LastCalendarView { get; set; }
    BiometricOptions BiometricOption { get; set; }
    string PinCode { get; set; }
    void ClearAllSettings();
}
