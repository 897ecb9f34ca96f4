/*
 * Maps each app setting to a MAUI Preferences entry keyed by the property's name, so renaming a
 * property loses the value already stored under the old name. String setters store null as an
 * empty string, and string getters return empty when unset. Booleans default to false.
 */
using Galbemex.Wfm.LanreRix.Logic.Enums;
using Microsoft.Maui.Storage;

namespace LanreRix.Services.Settings;

/// <summary>
///     The app's settings, kept in the phone's preferences.
/// </summary>
public sealed class AppSettingsService : IAppSettingsService
{
    public bool AcceptedUserPolicyAgreement
    {
        get => Preferences.Get(nameof(AcceptedUserPolicyAgreement), false);
        set => Preferences.Set(nameof(AcceptedUserPolicyAgreement), value);
    }

    public bool AcceptedAnonymousLogging
    {
        get => Preferences.Get(nameof(AcceptedAnonymousLogging), false);
        set => Preferences.Set(nameof(AcceptedAnonymousLogging), value);
    }

    public bool PromptedWithAnonymousLogging
    {
        get => Preferences.Get(nameof(PromptedWithAnonymousLogging), false);
        set => Preferences.Set(nameof(PromptedWithAnonymousLogging), value);
    }

    public string SelectedStartupPage
    {
        get => Preferences.Get(nameof(SelectedStartupPage), string.Empty);
        set => Preferences.Set(nameof(SelectedStartupPage), value ?? string.Empty);
    }

    public string SelectedCulture
    {
        get => Preferences.Get(nameof(SelectedCulture), string.Empty);
        set => Preferences.Set(nameof(SelectedCulture), value ?? string.Empty);
    }

    public string LastCalendarView
    {
        get => Preferences.Get(nameof(LastCalendarView), string.Empty);
        set => Preferences.Set(nameof(LastCalendarView), value ?? string.Empty);
    }

    public BiometricOptions BiometricOption
    {
        // The enum is stored as its int value and defaults to None; a stored number outside the
        // enum still casts without an error.
        get => (BiometricOptions)Preferences.Get(nameof(BiometricOption), (int)BiometricOptions.None);
        set => Preferences.Set(nameof(BiometricOption), (int)value);
    }

    public string PinCode
    {
        get => Preferences.Get(nameof(PinCode), string.Empty);
        set => Preferences.Set(nameof(PinCode), value ?? string.Empty);
    }

    public void ClearAllSettings()
    {
        // Clears every entry of the default preferences, including the ones other services write
        // there, such as the wrong PIN code count and the stored account guid list. Secure storage
        // entries are not touched.
        Preferences.Clear();
    }
}
