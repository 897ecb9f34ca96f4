/*
 * Contract for applying the chosen culture; App calls it before loading its XAML.
 */
using System.Globalization;

namespace LanreRix.Services.Localization;

public interface ILocalizationService
{
    void ApplySelectedCulture();
}
