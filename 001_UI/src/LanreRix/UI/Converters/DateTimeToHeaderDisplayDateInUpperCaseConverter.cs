using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Converters
{
    /// <summary>
    ///     Converts a <see cref="DateTime" /> into a header display date text. E.g. Wednesday, June 12, 2019
    /// </summary>
    public sealed class DateTimeToHeaderDisplayDateInUpperCaseConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null when the base converter gives null. Upper case follows the current culture, not
            // the binding's culture.
            return DateTimeToHeaderDisplayDateConverter.DoConvert(value)?.ToString()?.ToUpper();
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; bindings using this converter must not write back.
            throw new NotImplementedException();
        }
    }
}
