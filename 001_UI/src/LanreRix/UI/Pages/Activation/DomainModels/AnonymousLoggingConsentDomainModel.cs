/*
 * Records the user's choice about anonymous usage and error logging and hands it to whoever awaits
 * ConsentResult. Feature settings from the config service say whether third-party reporting is
 * allowed at all. Setters write the prompted and accepted flags to app settings and log the new
 * analytics state. SetResult then completes ConsentResult.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using LanreRix.Services.Settings;
using Galbemex.Wfm.LanreRix.Logic.Config;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Analytics;

namespace LanreRix.UI.Pages.Activation.DomainModels;

public sealed class AnonymousLoggingConsentDomainModel
{
    private readonly IAppSettingsService _SettingsService;
    private readonly IAnalyticsService _AnalyticsService;
    private readonly IConfigService _ConfigService;
    /// <summary>
    /// Created together with the model; ConsentResult exposes its task, so awaiting code resumes
    /// only when SetResult runs.
    /// </summary>
    private readonly TaskCompletionSource<bool> _ConsentResultTcs = new();

    public AnonymousLoggingConsentDomainModel
    (
        IAppSettingsService settingsService,
        IAnalyticsService analyticsService,
        IConfigService configService
    )
    {
        _SettingsService = settingsService ?? throw new ArgumentNullException(nameof(settingsService));
        _AnalyticsService = analyticsService ?? throw new ArgumentNullException(nameof(analyticsService));
        _ConfigService = configService ?? throw new ArgumentNullException(nameof(configService));
        ConsentResult = _ConsentResultTcs.Task;
    }

    public Task<bool> ConsentResult { get; }

    public async Task<bool> GetFeatureSettingsAsync()
    {
        var featureSettings = await _ConfigService.GetFeatureSettingsAsync(CancellationToken.None);

        // A null settings object or a null flag both yield false, so reporting stays off unless
        // the config explicitly allows it.
        return featureSettings?.AllowUsageAndErrorReportingToThirdParty ?? false;
    }

    public void SetPromptedWithAnonymousLogging(bool isPrompted)
    {
        _SettingsService.PromptedWithAnonymousLogging = isPrompted;
    }

    public void SetAcceptedAnonymousLogging(bool hasAcceptedLogging)
    {
        _SettingsService.AcceptedAnonymousLogging = hasAcceptedLogging;
    }

    public void SetAnalyticsAcceptedState(bool hasAcceptedLogging)
    {
        _AnalyticsService.LogEvent(AnalyticsEventId.AnalyticsState,
            "Enabled",
            hasAcceptedLogging.ToString());

        // Runs after the event is logged, so the logging settings are reloaded once the state
        // change has been recorded.
        _AnalyticsService.ForceRefreshLoggingSettings();
    }

    public void SetResult(bool hasAcceptedLogging)
    {
        // SetResult on a TaskCompletionSource throws InvalidOperationException if called a second
        // time, so each model instance can report a result once.
        _ConsentResultTcs.SetResult(hasAcceptedLogging);
    }
}
