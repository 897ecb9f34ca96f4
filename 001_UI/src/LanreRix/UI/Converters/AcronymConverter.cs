/*
 * Turns a bound string into up to two upper-case initials by trimming and upper-casing it,
 * splitting on single spaces and taking the first character of the leading non-empty parts. Null,
 * non-string and blank input all give an empty string, and ConvertBack is not supported.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Converters
{
    /// <summary>
    ///     Converts string to acronym (i.e. gathering the first letters of the first two words)
    /// </summary>
    public sealed class AcronymConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var nullSafeValue = (value as string ?? string.Empty).Trim().ToUpper();

            if (string.IsNullOrEmpty(nullSafeValue))
            {
                return string.Empty;
            }

            var availableParts = nullSafeValue.Split(' ');
            return CreateAcronym(availableParts);
        }

        static string CreateAcronym(IEnumerable<string> parts)
        {
            var acronym = string.Empty;
            foreach (var part in parts)
            {
                // Consecutive spaces leave empty parts, which give no initial and are skipped;
                // e.g. "anna  lee" becomes ["ANNA","","LEE"] and yields "AL".
                var partAcronym = part.Length > 0 ? part[0].ToString() : string.Empty;

                if (string.IsNullOrWhiteSpace(partAcronym))
                {
                    continue;
                }

                acronym += partAcronym;

                // Stops after two initials, so "ANNA MARIE LEE" gives "AM"; a single word gives
                // one letter.
                if (acronym.Length > 1)
                {
                    break;
                }
            }

            return acronym;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
