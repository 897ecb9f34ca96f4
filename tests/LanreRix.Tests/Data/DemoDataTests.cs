using Galbemex.Wfm.LanreRix.Data.Common.Demo;
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Resources.Calendar.Enums;
using AbsenceDemo = Galbemex.Wfm.LanreRix.Data.Resources.Absence.DataServices.Demo.AbsenceDataService;
using CalendarDemo = Galbemex.Wfm.LanreRix.Data.Resources.Calendar.DataServices.Demo.CalendarDataService;

namespace LanreRix.Tests.Data;

public class DemoDataTests
{
    private const CalendarEventTypes AllTypes = (CalendarEventTypes)((1 << 11) - 1);

    private static async Task<List<Galbemex.Wfm.LanreRix.Data.Common.Entities.V2.EventEntity>> EventsOn(IDemoDataService demoData, DateTime day)
    {
        var result = await new CalendarDemo(demoData).GetEventsAsync(day, day, AllTypes, CancellationToken.None);
        return result.Match(events => events.Where(e => (e.Start.DateTime ?? e.Start.Date)?.Date == day).ToList(), exception => throw exception);
    }

    [Theory]
    [InlineData(1, "shift")]
    [InlineData(2, "shift task task")]
    [InlineData(3, "shift shift absence")]
    [InlineData(4, "shift callout")]
    [InlineData(5, "shift calloutrequest")]
    [InlineData(6, "")]
    [InlineData(10, "absencerequest")]
    [InlineData(12, "extrarequest")]
    [InlineData(15, "shift absence")]
    [InlineData(21, "shift absencerequest")]
    [InlineData(27, "shift shift")]
    [InlineData(29, "absence")]
    public async Task Each_day_of_the_month_yields_the_events_of_its_scenario(int dayOfMonth, string kinds)
    {
        var events = await EventsOn(new DemoDataService(), new DateTime(2024, 3, dayOfMonth));

        Assert.Equal(kinds, string.Join(" ", events.Select(e => e.Kind.Replace("calendar#event#", ""))));
        Assert.All(events.Where(e => e.Parent is not null), e => Assert.Contains(events, p => p.Key == e.Parent!.Key && p.Kind == e.Parent.Kind));
    }

    [Fact]
    public async Task Demo_absence_codes_children_and_a_new_request_in_the_calendar()
    {
        var demoData = new DemoDataService();
        var absence = new AbsenceDemo(demoData);

        var sickCodes = (await absence.GetAbsenceCodesAsync("SICK", "2010", CancellationToken.None)).Match(c => c.ToList(), e => throw e);
        Assert.Equal(new[] { "200", "201", "205" }, sickCodes.Select(c => c.Code));
        Assert.Equal(12, sickCodes.Single(c => c.Code == "205").ChildRequirement.MaximumAge);
        Assert.Equal(3, (await absence.GetChildrenAsync(CancellationToken.None)).Match(c => c.Count(), e => throw e));

        var day = new DateTime(2024, 3, 6);
        var created = await absence.CreateAbsenceRequestAsync(new EventDateTime { Date = day }, new EventDateTime { Date = day.AddDays(2) },
            2, "100", "2010", null, "Ferie", null, Array.Empty<Galbemex.Wfm.LanreRix.Data.Resources.Absence.Entities.AbsencePropertyValueEntity>(), CancellationToken.None);

        Assert.Equal("Ferie", created.Match(r => r.AbsenceCode.Name, e => throw e));
        Assert.Equal("absencerequest", Assert.Single(await EventsOn(demoData, day)).Kind.Replace("calendar#event#", ""));
    }
}
