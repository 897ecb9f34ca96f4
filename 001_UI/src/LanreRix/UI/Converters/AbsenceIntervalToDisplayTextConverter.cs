using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using Galbemex.Wfm.LanreRix.Core.Intervals;

namespace LanreRix.UI.Converters
{
    /// <summary>
    ///     Converts <see cref="Interval{DateTime}" /> to text.
    ///     Returns text in correct format (start date - end date or just the start date if the same day)
    /// </summary>
    public sealed class AbsenceIntervalToDisplayTextConverter : IValueConverter
    {
        /// <summary>
        /// Null passes through as null so an unset binding shows nothing; any other non-interval
        /// type throws.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return null;

            if (!(value is Interval<DateTime> interval))
                throw new ArgumentException("value is wrong type");

            var converter = new DateTimeToDisplayDateConverter();

            var localStart = converter.Convert(interval.Start, typeof(DateTime), null, culture);
            var localEnd = converter.Convert(interval.End, typeof(DateTime), null, culture);

            // Only calendar dates are compared, so 09:00 to 17:00 on one day shows just the start
            // date, while an interval ending the next day shows both.
            return interval.Start.Date < interval.End.Date ? $"{localStart} - {localEnd}" : localStart;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
