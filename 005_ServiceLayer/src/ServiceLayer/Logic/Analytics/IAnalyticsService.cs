/*
 * Logs analytics events by id with none, one or many string parameters, refreshes logging settings
 * and tracks a company name with its on-premise URL.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Analytics;

public interface IAnalyticsService
{
    void LogEvent(string eventId);

    void LogEvent(string eventId, string paramName, string value);

    void LogEvent(string eventId, IDictionary<string, string> parameters);

    void ForceRefreshLoggingSettings();

    Task TrackApiInformationAsync(string companyName, string onPremiseUrl);
}
