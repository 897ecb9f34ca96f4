/*
 * User consent settings, held as two read-write bool properties.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.Settings;

public interface IUserSettingsService
{
    bool HasAcceptedUsageAndErrorReportingToThirdPartyCachedValue { get; set; }

    bool HasAcceptedAnonymousLogging { get; set; }
}
