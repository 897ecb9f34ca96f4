/*
 * Shows the year of a bound DateTime as plain digits, e.g. 2012, and returns null for any value
 * that is not a DateTime; ConvertBack is not supported.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Converters
{
    /// <summary>
    ///     Converts a <see cref="DateTime" /> into a display year. E.g. 2012
    /// </summary>
    public sealed class DateTimeToDisplayFullYearConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is DateTime dateTime)) return null;

            // Year runs from 1 to 9999 and is written without padding, so year 5 prints as "5".
            return dateTime.Year.ToString();
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
