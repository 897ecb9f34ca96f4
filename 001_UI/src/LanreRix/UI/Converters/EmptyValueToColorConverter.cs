using System;
using System.Globalization;
using LanreRix.Constants;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Converters
{
    /// <summary>
    ///     Gives the text color of a picker's value: the default text color when a value is set, a grey one for the
    ///     prompt shown without a value.
    /// </summary>
    public sealed class EmptyValueToColorConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null || value is string text && string.IsNullOrWhiteSpace(text)
                ? GalbemexColors.GalbemexWarmGrayTwo
                : GalbemexColors.DefaultTextColor;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
