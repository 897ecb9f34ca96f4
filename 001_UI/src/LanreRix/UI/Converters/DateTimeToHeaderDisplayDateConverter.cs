/*
 * Formats a date as the current culture's long date pattern for headers, e.g. Wednesday, June 12,
 * 2019 under en-US. The static DoConvert holds the logic so other converters can reuse it without
 * an instance; the upper-case header converter calls it.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Converters
{
    /// <summary>
    ///     Converts a <see cref="DateTime" /> into a header display date. E.g. Wednesday, June 12, 2019
    /// </summary>
    public sealed class DateTimeToHeaderDisplayDateConverter : IValueConverter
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

            // DateTime values are formatted directly with the "D" long date pattern.
            if (value is DateTime dateTime)
            {
                return dateTime.ToString("D", CultureInfo.CurrentCulture);
            }

            // Strings are parsed with DateTime.TryParse under the current culture; text that does
            // not parse, and any other type, is returned unchanged.
            if (value is string text &&
                DateTime.TryParse(text, out var parsedDate))
            {
                return parsedDate.ToString("D", CultureInfo.CurrentCulture);
            }

            return value;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
