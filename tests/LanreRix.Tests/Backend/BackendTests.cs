using Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.Entities;
using Galbemex.Wfm.LanreRix.Logic.Availability;
using Galbemex.Wfm.LanreRix.Logic.Availability.Enums;
using Galbemex.Wfm.LanreRix.Logic.Availability.Models;
using Galbemex.Wfm.LanreRix.Logic.BankList;
using Galbemex.Wfm.LanreRix.Logic.Flexitime;
using Galbemex.Wfm.LanreRix.Logic.HourList;
using Galbemex.Wfm.LanreRix.Logic.Requests;
using LanreRix.Tests.Start;
using Microsoft.Extensions.DependencyInjection;

namespace LanreRix.Tests.Backend;

/// <summary>
/// The app's REST logic services against the stub server, for the jobs whose page tests run in demo mode, with the phone
/// activated on the manual connection page: each resource read, and changed where the app changes it.
/// </summary>
[Collection(AppCollection.Name)]
public class BackendTests
{
    private static readonly CancellationToken None = CancellationToken.None;

    /// <summary>The Monday of this week; the seed's week (Monday 2026-12-07) is moved onto it.</summary>
    private static readonly DateTime Monday = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));

    // The app's own service of the type, its calls run on the phone's UI thread.
    private static async Task OnServer<T>(Func<T, Task> test) where T : notnull
    {
        // The server is started first so that Connect has somewhere to activate the phone.
        await using var server = TestApp.StartServer();
        using var app = new TestApp(demo: false);
        app.Connect(server);
        // The service is resolved after Connect, and its calls run inside Run on the UI thread.
        app.Run(() => test(app.Services.GetRequiredService<T>()));
    }

    [Fact]
    public Task Availability_is_registered_and_withdrawn() => OnServer<IAvailabilityService>(async availability =>
    {
        // Monday + 9 days is the Wednesday of next week.
        var day = Monday.AddDays(9);

        await availability.RegisterAvailabilityAsync([new AvailabilityRegistrationModel(day, AvailabilityDayType.Night, AvailabilityStatus.Available, "Nights ok")]);
        // The registration is read before it is withdrawn. The last assert then shows that
        // Undecided removes it.
        var registered = await availability.GetAvailabilitiesAsync(day, day, None);
        // null! only silences the nullable warning; the withdrawal sends no comment.
        await availability.RegisterAvailabilityAsync([new AvailabilityRegistrationModel(day, AvailabilityDayType.Night, AvailabilityStatus.Undecided, null!)]);

        Assert.Equal((AvailabilityDayType.Night, AvailabilityStatus.Available), registered.Select(a => (a.DayType, a.Status)).Single());
        Assert.Empty(await availability.GetAvailabilitiesAsync(day, day, None));
    });

    [Fact]
    public Task Banks_are_listed() => OnServer<IBankListService>(async banks =>
        Assert.Equal([("Time off", 12.5, "hours"), ("Vacation 2026", 4, "days"), ("Overtime", 6.25, "hours")],
            (await banks.GetBankListAsync(None)).Select(b => (b.Name, b.Balance, b.UnitType))));

    [Fact]
    public Task Timesheet_is_signed_and_unsigned() => OnServer<IHourListService>(async hourList =>
    {
        Assert.Equal(["8001"], (await hourList.GetAccountingItems(false, None)).Select(i => i.Key));

        // Each of the sign and unsign calls is checked by reading the item again.
        Assert.True(await hourList.SignAccountingItem("8001", None));
        Assert.True((await hourList.GetAccountingItem("8001", None))!.IsFullySignedByEmployee);
        Assert.True(await hourList.UnsignAccountingItem("8001", None));
        Assert.False((await hourList.GetAccountingItem("8001", None))!.IsFullySignedByEmployee);
    });

    [Fact]
    public Task Flexitime_clocks_in_and_out_and_the_history_shows_it() => OnServer<IFlexitimeService>(async flexitime =>
    {
        await flexitime.ClockIn(TimeSpan.FromHours(6), null, None);
        var status = await flexitime.GetClockStatusAsync(None);
        var clockOut = await flexitime.ClockOut(TimeSpan.FromHours(15), "Done", None);

        // The 6-hour TimeSpan is taken as today's 06:00.
        Assert.Equal((DirectionStatus.ClockedIn, DateTime.Today.AddHours(6)), (status!.DirectionStatusEntity, status.Timestamp));
        Assert.Equal(ActionStatus.Success, (await flexitime.GetReportAsync(clockOut!, None))!.Status);
        Assert.Contains(await flexitime.GetHistory(DateTime.Today, DateTime.Today, 10, 1, None),
            p => (p.ClockedIn, p.ClockedOut) == (DateTime.Today.AddHours(6), DateTime.Today.AddHours(15)));
    });

    [Fact]
    public Task Requests_are_read_and_marked_as_read() => OnServer<IRequestsService>(async requests =>
    {
        // The window runs from last week's Monday to two weeks ahead and covers both seeded
        // requests.
        var listed = await requests.GetRequestsAsync(Monday.AddDays(-7), Monday.AddDays(14), None);
        Assert.Equal([("R1", true), ("R2", false)], listed.Select(r => (r.Key, r.IsUnread)));
        Assert.Equal(2, (await requests.GetRequestMessageLogAsync("R1", None))!.Messages.Count());

        // R1 was the only unread request, so after this none is unread.
        await requests.MarkRequestsAsReadAsync(["R1"], None);

        Assert.DoesNotContain(await requests.GetRequestsAsync(Monday.AddDays(-7), Monday.AddDays(14), None), r => r.IsUnread);
    });
}
