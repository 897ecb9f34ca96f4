/*
 * Sets the app's text culture from the saved setting, or from the phone's culture when none is
 * saved. It then passes the same culture to the platform provider, so the app's resources and the
 * platform locale agree.
 */
using System.Globalization;
using Galbemex.Wfm.LanreRix.ServiceLayer.DeviceProviders;
using LanreRix.Resources;
using LanreRix.Services.Settings;

namespace LanreRix.Services.Localization;

/// <summary>
///     Applies the language chosen in the settings (else the phone's) to the app's texts.
/// </summary>
public sealed class LocalizationService : ILocalizationService
{
    private readonly IAppSettingsService _AppSettingsService;
    private readonly ILocalizationProvider _LocalizationProvider;

    public LocalizationService(IAppSettingsService appSettingsService, ILocalizationProvider localizationProvider)
    {
        _AppSettingsService = appSettingsService ?? throw new ArgumentNullException(nameof(appSettingsService));
        _LocalizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
    }

    public void ApplySelectedCulture()
    {
        var selectedCulture = _AppSettingsService.SelectedCulture;
        // A null or empty setting falls back to the phone's culture; any other name goes to new
        // CultureInfo, which throws CultureNotFoundException for a name .NET does not know.
        var culture = string.IsNullOrEmpty(selectedCulture) ? _LocalizationProvider.GetCurrentCultureInfo() : new CultureInfo(selectedCulture);
        AppLocalization.Culture = culture;
        // The culture goes to AppLocalization first, then to the provider, so both use the same
        // culture.
        _LocalizationProvider.SetLocale(culture);
    }
}
