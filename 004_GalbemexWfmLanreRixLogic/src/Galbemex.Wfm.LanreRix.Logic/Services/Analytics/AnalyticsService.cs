/*
 * Keeps a third-party usage and error reporting flag in step with feature settings and builds an
 * API information event. The constructor seeds the flag from the user settings' cached value and
 * subscribes to FeatureSettingsUpdatedMessage on the bus. Each such message overwrites the flag
 * and writes it back to user settings. TrackApiInformationAsync reads the about data, turns the
 * company, URL, gateway version and every resource's versions into one string dictionary, and
 * passes it to LogEvent. Dispose ends the bus subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Logic.About;
using Galbemex.Wfm.LanreRix.Logic.Messages;
using Galbemex.Wfm.LanreRix.Logic.Services.Settings;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Analytics;

namespace Galbemex.Wfm.LanreRix.Logic.Services.Analytics
{
    internal sealed class AnalyticsService : IAnalyticsService, IDisposable
    {
        private readonly IUserSettingsService _UserSettingsService;
        private readonly IAppStates _AppStates;
        private readonly IAboutService _AboutService;
        private readonly IDisposable _FeatureSettingsUpdatedMessageSubscription;
        /// <summary>
        /// Static, so every instance reads and writes the same flag.
        /// </summary>
        private static bool _AllowUsageAndErrorReportingToThirdParty;

        public AnalyticsService(IUserSettingsService appSettings, IBus bus, IAppStates appStates, IAboutService aboutService)
        {
            _UserSettingsService = appSettings ?? throw new ArgumentNullException(nameof(appSettings));
            _AppStates = appStates ?? throw new ArgumentNullException(nameof(appStates));
            _AboutService = aboutService ?? throw new ArgumentNullException(nameof(aboutService));
            _FeatureSettingsUpdatedMessageSubscription = bus.Subscribe<FeatureSettingsUpdatedMessage>(HandleFeatureSettingsUpdatedMessage);

            _AllowUsageAndErrorReportingToThirdParty = _UserSettingsService.HasAcceptedUsageAndErrorReportingToThirdPartyCachedValue;
        }

        private void HandleFeatureSettingsUpdatedMessage(FeatureSettingsUpdatedMessage features)
        {
            // A null message counts as no consent, and the result is also written back to the user
            // settings' cached value.
            _AllowUsageAndErrorReportingToThirdParty = features?.FeatureSettings.AllowUsageAndErrorReportingToThirdParty ?? false;
            _UserSettingsService.HasAcceptedUsageAndErrorReportingToThirdPartyCachedValue = _AllowUsageAndErrorReportingToThirdParty;
        }

        public void LogEvent(string eventId)
        {
            CheckAllowLogging();
        }

        public void LogEvent(string eventId, string paramName, string value)
        {
            CheckAllowLogging();
        }

        public void LogEvent(string eventId, IDictionary<string, string> parameters)
        {
            CheckAllowLogging();
        }

        public void ForceRefreshLoggingSettings()
        {
            CheckAllowLogging();
        }

        /// <summary>
        /// A null or empty argument faults the returned task with ArgumentException. Every later
        /// failure is caught and is only written to the console in debug mode.
        /// </summary>
        public async Task TrackApiInformationAsync(string companyName, string onPremiseUrl)
        {
            if (string.IsNullOrEmpty(companyName))
            {
                throw new ArgumentException(@"Value cannot be null or empty.", nameof(companyName));
            }

            if (string.IsNullOrEmpty(onPremiseUrl))
            {
                throw new ArgumentException(@"Value cannot be null or empty.", nameof(onPremiseUrl));
            }

            try
            {
                var aboutModel = await _AboutService.GetAboutAsync();

                var features = aboutModel?.ApiResourceVersions;
                // Without version data no event is built.
                if (features is null)
                {
                    return;
                }

                var dictionary = new Dictionary<string, string>
                {
                    ["CompanyName"] = companyName,
                    ["Url"] = onPremiseUrl,
                    ["ApiGatVersion"] = aboutModel.ApiGatVersion
                };

                foreach (var apiVersions in features)
                {
                    // Example: versions 1.0 and 2.0 become "[1.0],[2.0]".
                    var versList = apiVersions.Value.Select(version => "[" + version + "]");
                    // A resource key equal to CompanyName, Url or ApiGatVersion makes Add throw,
                    // and the catch below absorbs it.
                    dictionary.Add(apiVersions.Key, string.Join(",", versList));
                }

                LogEvent(AnalyticsEventId.ApiInformation, dictionary);
            }
            catch (Exception ex)
            {
                if (_AppStates.IsInDebugMode)
                {
                    Console.WriteLine(ex);
                }
            }
        }

        /// <summary>
        /// Example: "shift swap/accepted" becomes "shift_swap_accepted". Each run of other
        /// characters turns into one underscore, the result is cut to 40 characters, and null or
        /// blank input gives "unknown".
        /// </summary>
        private string FixEventId(string eventId)
        {
            if (String.IsNullOrWhiteSpace(eventId))
            {
                return @"unknown";
            }

            eventId = Regex.Replace(eventId, @"[^a-zA-Z0-9_]+", @"_", RegexOptions.Compiled);
            return eventId.Substring(0, Math.Min(40, eventId.Length));
        }

        private void CheckAllowLogging()
        {
        }

        public void Dispose()
        {
            // Ends the bus subscription so feature messages no longer reach this instance.
            _FeatureSettingsUpdatedMessageSubscription?.Dispose();
        }

    }
}
