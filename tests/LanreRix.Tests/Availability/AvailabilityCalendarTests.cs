using Galbemex.Wfm.LanreRix.Logic.Availability.Enums;
using LanreRix.Tests.Start;
using LanreRix.UI.Pages.Availability.ViewModels;
using LanreRix.UI.Pages.Availability.Views;

namespace LanreRix.Tests.Availability;

/// <summary>My availability calendar (J23): the day types of the selected date with their availability; a tap registers the next one.</summary>
[Collection(AppCollection.Name)]
public class AvailabilityCalendarTests
{
    [Fact]
    public void The_availability_calendar_page_shows_and_registers_my_availability_in_demo_mode()
    {
        // The demo has day and evening available on the 1st of each month, nothing for the night.
        var firstOfNextMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(1);
        using var app = new TestApp();
        var calendar = app.GoTo<AvailabilityCalendarViewModel>(nameof(AvailabilityCalendarPage));

        calendar.SelectedDate = firstOfNextMonth;
        // The Date check keeps the test from reading the three day types of the previously
        // selected date.
        app.Until(() => calendar.CalendarDays.Count == 3 && calendar.CalendarDays[0].Date == firstOfNextMonth);

        Assert.Equal(["Day:Available", "Evening:Available", "Night:Undecided"], calendar.CalendarDays.Select(d => $"{d.LongName}:{d.Availability}"));
        var night = calendar.CalendarDays[2];
        // A tap moves the night from Undecided to the next status, Available.
        calendar.AvailabilityCommand.Execute(night);
        app.Until(() => night.Availability == AvailabilityStatus.Available);
    }
}
