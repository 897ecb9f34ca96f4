/*
 * Scales the alpha of a bound Color by a factor passed as the converter parameter, accepting a
 * comma or a period as the decimal separator; a null value or parameter, or text that does not
 * parse, throws.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace LanreRix.UI.Converters
{
    /// <summary>
    ///     Changes color opacity
    /// </summary>
    public sealed class ColorOpacityConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));

            if (parameter == null) throw new ArgumentNullException(nameof(parameter));

            // Replacing commas lets both "0,5" and "0.5" parse under the invariant culture to 0.5.
            var stringParameter = parameter.ToString()?.Replace(',', '.');

            if (!float.TryParse(stringParameter, NumberStyles.Any, CultureInfo.InvariantCulture,
                    out var doubleParameter))
            {
                throw new InvalidOperationException("The parameter must be a double between 0 and 1.");
            }

            // The cast throws if the value is not a Color.
            var color = (Color)value;

            // MultiplyAlpha multiplies the existing alpha, so a color at alpha 0.5 with parameter
            // 0.5 ends at 0.25.
            return color.MultiplyAlpha(doubleParameter);
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
