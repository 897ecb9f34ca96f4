using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Converters
{
    /// <summary>
    ///     Converts an optional time of day into a display time (e.g. 07:30); without a time, the text given as parameter
    ///     (a prompt to select one) or nothing.
    /// </summary>
    public sealed class NullableTimeSpanToTextConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is TimeSpan timeSpan))
            {
                return parameter?.ToString() ?? string.Empty;
            }

            return timeSpan.ToString(@"hh\:mm", CultureInfo.InvariantCulture);
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
