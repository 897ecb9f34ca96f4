using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Converters
{
    /// <summary>
    ///     Converts a <see cref="DateTime" /> into a display date. E.g. Wed 1. Jan 2020
    /// </summary>
    public sealed class DateTimeToDisplayDateConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any input that is not a DateTime, null included, yields null.
            if (!(value is DateTime dateTime)) return null;

            // Falls back to the current culture when the binding passes none; day and month names
            // follow that culture.
            return dateTime.ToString("ddd d. MMM yyyy", culture ?? CultureInfo.CurrentCulture);
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
