/*
 * Contract for reading and setting the culture used for localization.
 */
using System.Globalization;

namespace Galbemex.Wfm.LanreRix.ServiceLayer.DeviceProviders;

public interface ILocalizationProvider
{
    CultureInfo GetCurrentCultureInfo();
    void SetLocale(CultureInfo cultureInfo);
}
