using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Converters
{
    /// <summary>
    ///     Converts an optional <see cref="DateTime" /> into a display date (e.g. 24.12.2024); without a date, the text
    ///     given as parameter (a prompt to select one) or nothing.
    /// </summary>
    public sealed class NullableDateTimeToTextConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is DateTime dateTime))
            {
                return parameter?.ToString() ?? string.Empty;
            }

            return dateTime.ToString("d", CultureInfo.CurrentCulture);
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
