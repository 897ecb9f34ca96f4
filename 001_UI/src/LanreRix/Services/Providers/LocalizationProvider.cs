/*
 * Reads the current UI culture, and sets one culture as both the formatting and the UI culture,
 * for the current thread and as the default for new threads.
 */
using System.Globalization;
using Galbemex.Wfm.LanreRix.ServiceLayer.DeviceProviders;

namespace LanreRix.Services.Providers;

public sealed class LocalizationProvider : ILocalizationProvider
{
    public CultureInfo GetCurrentCultureInfo() => CultureInfo.CurrentUICulture;

    public void SetLocale(CultureInfo cultureInfo)
    {
        ArgumentNullException.ThrowIfNull(cultureInfo);
        CultureInfo.CurrentCulture = cultureInfo;
        CultureInfo.CurrentUICulture = cultureInfo;
        CultureInfo.DefaultThreadCurrentCulture = cultureInfo;
        CultureInfo.DefaultThreadCurrentUICulture = cultureInfo;
    }
}
