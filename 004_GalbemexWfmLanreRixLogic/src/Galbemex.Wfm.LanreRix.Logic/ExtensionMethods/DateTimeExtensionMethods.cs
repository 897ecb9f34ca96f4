/*
 * Date helpers: GetDatesIncluding lazily yields each midnight from start to end inclusive,
 * ignoring times; GetFirstMonthDate returns day 1 of that month.
 */
namespace Galbemex.Wfm.LanreRix.Logic.ExtensionMethods;

public static class DateTimeExtensionMethods
{

    public static IEnumerable<DateTime> GetDatesIncluding(this DateTime start, DateTime end)
    {
        for (var date = start.Date; date <= end.Date; date = date.AddDays(1))
            yield return date;
    }
    
    public static DateTime GetFirstMonthDate(this DateTime date)
    {
        return new DateTime(date.Year, date.Month, 1);
    }
}
