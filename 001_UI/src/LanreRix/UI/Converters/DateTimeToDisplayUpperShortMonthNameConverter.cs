/*
 * Formats a bound DateTime as the upper-cased abbreviated month name, e.g. JAN, and returns null
 * for anything else; ConvertBack is not supported.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Converters
{
    /// <summary>
    ///     Converts a <see cref="DateTime" /> into a display month. E.g. JAN
    /// </summary>
    public sealed class DateTimeToDisplayUpperShortMonthNameConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is DateTime dateTime)) return null;

            // The abbreviated name comes from the current culture, and ToUpper also uses the
            // current culture, so Jan becomes JAN.
            return dateTime.ToString("MMM", CultureInfo.CurrentCulture)?.ToUpper();
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
