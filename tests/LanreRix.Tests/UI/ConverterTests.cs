/*
 * Checks that the flex balance converter writes hours as signed hours and minutes, leaves out zero
 * minutes, and returns empty text for null.
 */
using System.Globalization;
using LanreRix.UI.Converters;

namespace LanreRix.Tests.UI;

public class ConverterTests
{
    [Fact]
    public void FlexBalanceShowsHoursAndMinutesWithItsSign()
    {
        var converter = new FlexBalanceConverter();
        string Show(double? balance) => (string)converter.Convert(balance, typeof(string), null, CultureInfo.InvariantCulture);

        // 0.14 of an hour is 8.4 minutes, shown as 8m.
        Assert.Equal("3h 8m", Show(3.14));
        Assert.Equal("2h", Show(2));
        Assert.Equal("-0h 30m", Show(-0.5));
        Assert.Equal(string.Empty, Show(null));
    }
}
