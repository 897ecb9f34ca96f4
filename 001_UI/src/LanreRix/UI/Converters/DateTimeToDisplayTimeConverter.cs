/*
 * Formats a bound DateTime as a 24-hour time of hours and minutes, e.g. 09:05 or 17:30, and
 * returns null for anything else; ConvertBack is not supported.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Converters
{
    /// <summary>
    ///     Converts a <see cref="DateTime" /> into a display time. E.g. 12:00
    /// </summary>
    public sealed class DateTimeToDisplayTimeConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is DateTime dateTime))
            {
                return null;
            }

            // The current culture is used instead of the binding's culture argument, so that
            // argument has no effect here.
            return dateTime.ToString("HH:mm", CultureInfo.CurrentCulture);
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
