/*
 * Formats a date as the current culture's year-month pattern for month headers, e.g. June 2019
 * under en-US. A static DoConvert holds the logic and follows the same rules as the header date
 * converter.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Converters
{
    public sealed class DateTimeToHeaderDisplayMonthConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DoConvert(value);
        }

        public static object DoConvert(object value)
        {
            if (value == null)
            {
                return null;
            }

            if (value is DateTime dateTime)
            {
                return dateTime.ToString("Y", CultureInfo.CurrentCulture);
            }

            // Strings are parsed with DateTime.TryParse under the current culture before the "Y"
            // pattern is applied.
            if (value is string text &&
                DateTime.TryParse(text, out var parsedDate))
            {
                return parsedDate.ToString("Y", CultureInfo.CurrentCulture);
            }

            // Text that does not parse, and any other type, passes through unchanged.
            return value;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
