using Galbemex.Wfm.LanreRix.Core.Intervals;
using Galbemex.Wfm.LanreRix.Data.Messages;
using Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.Entities;
using Galbemex.Wfm.LanreRix.Logic.Absence;
using Galbemex.Wfm.LanreRix.Logic.Availability;
using Galbemex.Wfm.LanreRix.Logic.Availability.Enums;
using Galbemex.Wfm.LanreRix.Logic.Availability.Models;
using Galbemex.Wfm.LanreRix.Logic.AvailableShifts;
using Galbemex.Wfm.LanreRix.Logic.BankList;
using Galbemex.Wfm.LanreRix.Logic.Calendar;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.Logic.Common.Models;
using Galbemex.Wfm.LanreRix.Logic.Callouts;
using Galbemex.Wfm.LanreRix.Logic.Colleagues;
using Galbemex.Wfm.LanreRix.Logic.Config;
using Galbemex.Wfm.LanreRix.Logic.Extra;
using Galbemex.Wfm.LanreRix.Logic.Flexitime;
using Galbemex.Wfm.LanreRix.Logic.HourList;
using Galbemex.Wfm.LanreRix.Logic.Requests;
using Galbemex.Wfm.LanreRix.Logic.Workbook;
using Galbemex.Wfm.Gat.MessageBus;
using L = Galbemex.Wfm.LanreRix.Logic;

namespace LanreRix.Tests.Backend;

/// <summary>
/// The app's REST data and logic services against the stub server, with an account activated through the device-code flow:
/// each resource family read, and created, changed and deleted where the app does.
/// </summary>
public class BackendTests(BackendFixture app) : IClassFixture<BackendFixture>
{
    private static readonly CancellationToken None = CancellationToken.None;

    /// <summary>The Monday of this week; the seed's week (Monday 2026-12-07) is moved onto it.</summary>
    private static readonly DateTime Monday = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));

    [Fact]
    public async Task Api_versions_and_features_choose_the_newest_services_the_server_lists()
    {
        Assert.IsAssignableFrom<L.Callouts.V3.ICalloutsService>(await app.Get<L.Callouts.Factories.ICalloutsServiceFactory>().Create(None));
        Assert.IsAssignableFrom<L.Absence.V6.IAbsenceService>(await app.Get<L.Absence.Factories.IAbsenceServiceFactory>().Create(None));
        Assert.IsAssignableFrom<L.AvailableShifts.V3._1.IAvailableShiftsService>(await app.Get<L.AvailableShifts.IAvailableShiftsServiceFactory>().Create(None));
        Assert.IsAssignableFrom<L.HourList.V1._1.IHourListService>(await app.Get<L.HourList.Factories.IHourListServiceFactory>().Create(None));
        Assert.IsAssignableFrom<L.Workbook.V1.IWorkbookService>(await app.Get<L.Workbook.Factories.IWorkbookServiceFactory>().Create(None));

        var config = app.Get<IConfigService>();
        Assert.Equal("2010", (await config.GetDefaultValuesAsync(None))!.DepartmentCode);
        Assert.Equal(["2010", "2020"], (await config.GetAccessibleDepartmentsAsync(None))!.Select(d => d.Code));
    }

    [Fact]
    public async Task An_unknown_access_token_is_refreshed_and_the_call_retried()
    {
        app.Accounts.UpdateAccountInformation(account => account.AccessToken = "unknown");
        var acquired = new List<NewAccessTokenAcquiredMessage>();
        using var subscription = app.Get<IBus>().Subscribe<NewAccessTokenAcquiredMessage>(acquired.Add);

        var colleagues = await app.Get<IColleaguesService>().GetColleaguesAsync(None);

        Assert.Equal(["Lena", "Per", "Sara"], colleagues!.Select(c => c.FirstName));
        Assert.Equal(Assert.Single(acquired).AccessToken, app.Accounts.GetSelectedAccount()!.AccessToken);
    }

    [Fact]
    public async Task Calendar_gives_the_weeks_shifts_tasks_and_requests()
    {
        var events = (await app.Get<ICalendarService>().GetEventsAsync(Monday, Monday.AddDays(6), None)).ToList();

        Assert.Equal([Monday.AddHours(8), Monday.AddDays(1).AddHours(8), Monday.AddDays(2).AddHours(22), Monday.AddDays(3).AddHours(22), Monday.AddDays(5).AddHours(16)],
            events.OfType<PlannedShiftEventModelBase>().Select(e => e.Start));
        Assert.Contains(events, e => e.Title == "Medication round");
        Assert.Equal(Monday.AddDays(6).AddHours(8), Assert.Single(events.OfType<ExtraRequestEventModel>()).Start);
    }

    [Fact]
    public async Task Absence_request_is_created_changed_and_deleted()
    {
        var absence = app.Get<IAbsenceService>();
        var first = Monday.AddDays(14);
        Assert.Contains(await absence.GetAbsenceCodesAsync("2010", None), c => c.Code == "100");

        var created = await absence.CreateAbsenceRequestAsync(new Interval<DateTime>(first, first.AddDays(2)), true, 2, "100", "2010", null, "Trip", null, [], None);
        var changed = await absence.UpdateAbsenceRequestAsync(created!.Key, new Interval<DateTime>(first, first.AddDays(3)), true, 3, "100", "2010", null, "Longer trip", null, [], None);
        var read = await absence.GetAbsenceRequestAsync(created.Key, None);

        Assert.Equal(("unprocessed", "Longer trip", first, created.Key), (read!.RequestStatus.Code, read.Comment, read.Start, changed!.Key));
        Assert.Equal(first.AddDays(2), read.End);
        Assert.Equal("Longer trip", (await app.Get<ICalendarService>().GetAbsenceRequestByKeyAsync(created.Key, None)).RequestComment);
        Assert.True(await absence.DeleteAbsenceRequestAsync(created.Key, None));
    }

    [Fact]
    public async Task Extra_request_takes_its_shift_codes_times_and_is_changed_and_deleted()
    {
        var extra = app.Get<IExtraService>();
        var date = Monday.AddDays(15);
        Assert.Contains(await extra.GetExtraShiftCodesAsync("2010", null, None), c => c.Key == "61");

        var created = await extra.CreateExtraRequestAsync("2010", "31", date, "61", null, null, null, null, "51", "Cover", 0, null, None);
        await extra.EditExtraRequestAsync(created.Key, "2010", "32", date, "61", date.AddHours(9), date.AddHours(17), null, null, "51", "Cover late", 0, null, None);
        var read = await extra.GetExtraRequestAsync(created.Key, None);

        Assert.Equal(date.AddHours(8), created.FromTime);
        Assert.Equal(("32", date.AddHours(9), date.AddHours(17), "Cover late"), (read.ReasonCodeKey, read.FromTime, read.ToTime, read.Comment));
        Assert.True(await extra.DeleteExtraRequestAsync(created.Key, None));
    }

    [Fact]
    public async Task Callout_request_is_registered_on_an_on_call_shift_changed_and_deleted()
    {
        var callouts = app.Get<ICalloutsService>();
        var shiftStart = Monday.AddDays(5).AddHours(16);
        var defaults = await callouts.GetDefaultValues(None);
        Assert.Equal(["Emergency callout", "Phone advice"], (await callouts.GetReasonCodes("2010", defaults.ReasonCodeKey, None)).Select(r => r.Name));

        var created = await callouts.CreateCalloutRequest("2010", "1009", shiftStart.AddHours(3), shiftStart.AddHours(5), "Alarm", None, defaults.ReasonCodeKey, defaults.ShiftCategoryKey);
        await callouts.EditCalloutRequest(created.Key.Key, "2010", "1009", shiftStart.AddHours(3), shiftStart.AddHours(6), "Alarm, long", None, "12", defaults.ShiftCategoryKey);
        var read = await callouts.GetCalloutRequest(created.Key.Key, None);
        var calendar = app.Get<ICalendarService>();
        Assert.Contains(await calendar.GetEventsAsync(shiftStart.Date, shiftStart.Date.AddDays(1), None), e => e.Key.Key == created.Key.Key);

        Assert.Equal((RequestStatus.Unprocessed, shiftStart.AddHours(6), "Alarm, long"), (read.RequestStatus, read.End, read.RequestComment));
        Assert.Equal("true", await callouts.DeleteCalloutRequest(created.Key.Key, None));
        Assert.DoesNotContain(await calendar.GetEventsAsync(shiftStart.Date, shiftStart.Date.AddDays(1), None), e => e.Key.Key == created.Key.Key);
    }

    [Fact]
    public async Task Availability_is_registered_and_withdrawn()
    {
        var availability = app.Get<IAvailabilityService>();
        var day = Monday.AddDays(9);

        await availability.RegisterAvailabilityAsync([new AvailabilityRegistrationModel(day, AvailabilityDayType.Night, AvailabilityStatus.Available, "Nights ok")]);
        var registered = await availability.GetAvailabilitiesAsync(day, day, None);
        await availability.RegisterAvailabilityAsync([new AvailabilityRegistrationModel(day, AvailabilityDayType.Night, AvailabilityStatus.Undecided, null!)]);

        Assert.Equal((AvailabilityDayType.Night, AvailabilityStatus.Available), registered.Select(a => (a.DayType, a.Status)).Single());
        Assert.Empty(await availability.GetAvailabilitiesAsync(day, day, None));
    }

    [Fact]
    public async Task Yes_please_is_confirmed_on_an_available_shift_and_withdrawn()
    {
        var shifts = app.Get<IAvailableShiftsService>();
        var available = await shifts.GetAvailableShiftsAsync(Monday.AddDays(7), Monday.AddDays(20), None);
        Assert.Equal(["102", "103"], available!.Select(s => s.ShiftKey.Key));

        var confirmed = await shifts.ConfirmYesPleaseAsync("103", "Happy to", None);
        var read = await shifts.GetYesPleaseAsync("103", None);
        var withdrawn = await shifts.DeleteYesPleaseAsync("103", None);

        Assert.Equal((true, "Happy to"), (confirmed!.YesPlease, confirmed.YesPleaseComment));
        Assert.Equal((true, "Christmas week"), (read!.YesPlease, read.Remark));
        Assert.False(withdrawn!.YesPlease);
    }

    [Fact]
    public async Task Banks_are_listed()
    {
        var banks = await app.Get<IBankListService>().GetBankListAsync(None);

        Assert.Equal([("Time off", 12.5, "hours"), ("Vacation 2026", 4, "days"), ("Overtime", 6.25, "hours")], banks.Select(b => (b.Name, b.Balance, b.UnitType)));
    }

    [Fact]
    public async Task Timesheet_is_signed_and_unsigned()
    {
        var hourList = app.Get<IHourListService>();
        Assert.Equal(["8001"], (await hourList.GetAccountingItems(false, None)).Select(i => i.Key));

        Assert.True(await hourList.SignAccountingItem("8001", None));
        var signed = await hourList.GetAccountingItem("8001", None);
        Assert.True(await hourList.UnsignAccountingItem("8001", None));
        var unsigned = await hourList.GetAccountingItem("8001", None);

        Assert.Equal(("KNO", true), (signed!.EmployeeSignature, signed.IsFullySignedByEmployee));
        Assert.Equal(("", false), (unsigned!.EmployeeSignature, unsigned.IsFullySignedByEmployee));
    }

    [Fact]
    public async Task Flexitime_clocks_in_and_out_and_the_history_and_balance_show_it()
    {
        var flexitime = app.Get<IFlexitimeService>();

        var clockIn = await flexitime.ClockIn(TimeSpan.FromHours(6), null, None);
        var status = await flexitime.GetClockStatusAsync(None);
        var clockOut = await flexitime.ClockOut(TimeSpan.FromHours(15), "Done", None);
        var report = await flexitime.GetReportAsync(clockOut!, None);

        Assert.Equal(ActionStatus.Success, (await flexitime.GetReportAsync(clockIn!, None))!.Status);
        Assert.Equal((DirectionStatus.ClockedIn, DateTime.Today.AddHours(6)), (status!.DirectionStatusEntity, status.Timestamp));
        Assert.Equal((ActionStatus.Success, await flexitime.GetBalanceAsync(None)), (report!.Status, report.CalculatedBalance));
        Assert.Contains(await flexitime.GetHistory(DateTime.Today, DateTime.Today, 10, 1, None), p => p.ClockedHours == 9);
    }

    [Fact]
    public async Task Requests_are_read_and_marked_as_read()
    {
        var requests = app.Get<IRequestsService>();
        var listed = await requests.GetRequestsAsync(Monday.AddDays(-7), Monday.AddDays(14), None);
        Assert.Equal([("R1", true), ("R2", false)], listed.Select(r => (r.Key, r.IsUnread)));
        Assert.Equal(2, (await requests.GetRequestMessageLogAsync("R1", None))!.Messages.Count());

        await requests.MarkRequestsAsReadAsync(["R1"], None);

        Assert.DoesNotContain(await requests.GetRequestsAsync(Monday.AddDays(-7), Monday.AddDays(14), None), r => r.IsUnread);
    }

    [Fact]
    public async Task Workbook_gives_a_departments_shifts_and_off_duty_employees()
    {
        var workbook = app.Get<IWorkbookService>();
        var day = Monday.AddDays(3);

        var shifts = await workbook.GetWorkingShiftsAsync(day, day, ["2010"], None);
        var offDuty = await workbook.GetOffDutyEmployeesAsync(day, day, ["2010"], true, None);

        Assert.Equal(["Per", "Sara", "Kari"], shifts.Select(s => s.Employee.FirstName));
        Assert.Equal("Ali", offDuty.Single().FirstName);
    }
}
