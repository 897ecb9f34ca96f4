using Galbemex.Wfm.LanreRix.Logic.Services.Settings;
using Microsoft.Maui.Storage;

namespace LanreRix.Services.Settings;

/// <summary>
///     The user's consent to anonymous logging, in the phone's preferences (shared with the app settings' key).
/// </summary>
public sealed class UserSettingsService : IUserSettingsService
{
    public bool HasAcceptedUsageAndErrorReportingToThirdPartyCachedValue
    {
        get => Preferences.Get(nameof(HasAcceptedUsageAndErrorReportingToThirdPartyCachedValue), false);
        set => Preferences.Set(nameof(HasAcceptedUsageAndErrorReportingToThirdPartyCachedValue), value);
    }

    public bool HasAcceptedAnonymousLogging
    {
        get => Preferences.Get(nameof(IAppSettingsService.AcceptedAnonymousLogging), false);
        set => Preferences.Set(nameof(IAppSettingsService.AcceptedAnonymousLogging), value);
    }
}
