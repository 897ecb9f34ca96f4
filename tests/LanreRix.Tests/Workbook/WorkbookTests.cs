/*
 * Checks the workbook page against the demo and against the test server: which shifts show for the
 * chosen day and for the week from it, and who is off duty. The two helpers share one loaded
 * workbook and run in order. ShowsWhoWorksOnTheChosenDay returns the date to today before
 * ShowsWhoIsOffDuty reads today's off-duty group.
 */
using LanreRix.Tests.Start;
using LanreRix.UI.Pages.Workbook.ViewModels;
using LanreRix.UI.Pages.Workbook.Views;

namespace LanreRix.Tests.Workbook;

/// <summary>The demo employer's workbook: who works on the chosen day and in the week from it, and who is off duty.</summary>
[Collection(AppCollection.Name)]
public class WorkbookTests
{
    private static WorkbookViewModel Loaded(TestApp app)
    {
        var workbook = app.GoTo<WorkbookViewModel>(nameof(WorkbookPage));
        // Loading counts as done only when a department is chosen, groups exist and IsWorking is
        // false, because the groups fill in while the workbook is still working.
        app.Until(() => workbook.SelectedDepartment != null && workbook.WorkingShiftGroups.Count > 0 && !workbook.IsWorking);
        return workbook;
    }

    // Tomorrow, then back to today: the day view follows the chosen day; the list view holds the week from it.
    private static void ShowsWhoWorksOnTheChosenDay(TestApp app, WorkbookViewModel workbook)
    {
        workbook.NextDayCommand.Execute();
        app.Until(() => !workbook.IsWorking && workbook.WorkingShiftGroups[0].GroupTitle == DateTime.Today.AddDays(1));
        workbook.GoToTodayCommand.Execute();
        app.Until(() => !workbook.IsWorking && workbook.WorkingShiftGroups[0].GroupTitle == DateTime.Today);

        Assert.True(workbook.HasEventsOnCurrentDate);
        // The day view holds a single group, and all of its shifts fall on today.
        Assert.All(workbook.DayViewWorkingShifts.Single(), shift => Assert.Equal(DateTime.Today, shift.DisplayDate.Date));
        // The list groups cover the week from today: today through six days on.
        Assert.All(workbook.WorkingShiftGroups, group => Assert.InRange(group.GroupTitle, DateTime.Today, DateTime.Today.AddDays(6)));
        workbook.ToggleViewCommand.Execute();
        Assert.True(workbook.IsWorkingShiftsListView);
    }

    private static void ShowsWhoIsOffDuty(WorkbookViewModel workbook)
    {
        workbook.ToggleOffDutyEmployeesCommand.Execute();

        Assert.True(workbook.IsOffDutyEmployeesViewVisible);
        // In the demo, today's off-duty group is the only group and is not empty.
        Assert.NotEmpty(workbook.OffDutyEmployeesDayGroups.Single());
        Assert.All(workbook.OffDutyEmployeesDayGroups.Single(), employee => Assert.Equal(DateTime.Today, employee.DisplayDate.Date));
        workbook.ToggleOffDutyEmployeesCommand.Execute();
        Assert.False(workbook.IsOffDutyEmployeesViewVisible);
    }

    [Fact]
    public void The_workbook_shows_who_works_and_who_is_off_duty()
    {
        using var app = new TestApp();
        var workbook = Loaded(app);

        ShowsWhoWorksOnTheChosenDay(app, workbook);
        ShowsWhoIsOffDuty(workbook);
    }

    [Fact]
    public async Task A_day_with_only_off_duty_employees_shows_them_from_the_server()
    {
        // The seed's second department has nobody working and Sara Berg off duty on the seed week's Saturday.
        var saturday = DateTime.Today.AddDays(5 - ((int)DateTime.Today.DayOfWeek + 6) % 7);
        await using var server = TestApp.StartServer();
        using var app = new TestApp(demo: false);
        app.Connect(server);
        var workbook = app.GoTo<WorkbookViewModel>(nameof(WorkbookPage));
        app.Until(() => workbook.Departments.Count == 2);
        workbook.SelectedDepartment = workbook.Departments[1];
        workbook.SelectedDate = saturday;
        app.Until(() => !workbook.IsWorking && workbook.OffDutyEmployeesDayGroups.SingleOrDefault()?.Count == 1);

        // The day's only entries are off duty, so it counts as having events only once the
        // off-duty view is shown.
        Assert.False(workbook.HasEventsOnCurrentDate);
        workbook.ToggleOffDutyEmployeesCommand.Execute();
        Assert.True(workbook.HasEventsOnCurrentDate);
    }
}
