/*
 * Formats a flexitime balance for display; any value that is not a double shows as empty text.
 */
using System;
using System.Globalization;
using LanreRix.Resources;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Converters
{
    /// <summary>
    ///     Converts a flexitime balance in hours into hours and minutes. E.g. 3.25 to 3h 15m, -0.5 to -0h 30m
    /// </summary>
    public sealed class FlexBalanceConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is double balance))
            {
                return string.Empty;
            }

            // The absolute value is rounded to whole minutes, with midpoints away from zero, so
            // positive and negative balances round alike: 1.2583 h gives 75.498 minutes, rounded
            // to 75, shown as 1h 15m.
            var totalMinutes = (int)Math.Round(Math.Abs(balance) * 60, MidpointRounding.AwayFromZero);
            // No minus sign is added when rounding gives zero minutes: -0.001 h gives 0 minutes
            // and shows as 0h, not -0h.
            var sign = balance < 0 && totalMinutes > 0 ? "-" : string.Empty;
            var hours = totalMinutes / 60;
            var minutes = totalMinutes % 60;

            return minutes == 0
                ? $"{sign}{hours}{AppLocalization.Abbr_Hours}"
                : $"{sign}{hours}{AppLocalization.Abbr_Hours} {minutes}{AppLocalization.Abbr_Minutes}";
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
