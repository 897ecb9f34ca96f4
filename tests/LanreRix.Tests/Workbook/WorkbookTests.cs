using Galbemex.Wfm.LanreRix.Logic.Config;
using Galbemex.Wfm.LanreRix.Logic.Workbook;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using LanreRix.Tests.Backend;
using LanreRix.Tests.Start;
using LanreRix.UI.Pages.Workbook.Factories;
using LanreRix.UI.Pages.Workbook.ViewModels;
using LanreRix.UI.Pages.Workbook.Views;
using static LanreRix.Tests.HourList.HourListTests;

namespace LanreRix.Tests.Workbook;

/// <summary>The demo employer's workbook: who works on the chosen day and in the week from it, and who is off duty.</summary>
[Collection(AppCollection.Name)]
public class WorkbookTests
{
    private static WorkbookViewModel Loaded(UiThread ui, WorkbookViewModel workbook)
    {
        ui.RunUntil(() => workbook.SelectedDepartment != null && workbook.WorkingShiftGroups.Count > 0 && !workbook.IsWorking);
        return workbook;
    }

    // Tomorrow, then back to today: the day view follows the chosen day; the list view holds the week from it.
    private static void ShowsWhoWorksOnTheChosenDay(UiThread ui, WorkbookViewModel workbook)
    {
        workbook.NextDayCommand.Execute();
        ui.RunUntil(() => !workbook.IsWorking && workbook.WorkingShiftGroups[0].GroupTitle == DateTime.Today.AddDays(1));
        workbook.GoToTodayCommand.Execute();
        ui.RunUntil(() => !workbook.IsWorking && workbook.WorkingShiftGroups[0].GroupTitle == DateTime.Today);

        Assert.True(workbook.HasEventsOnCurrentDate);
        Assert.All(workbook.DayViewWorkingShifts.Single(), shift => Assert.Equal(DateTime.Today, shift.DisplayDate.Date));
        Assert.All(workbook.WorkingShiftGroups, group => Assert.InRange(group.GroupTitle, DateTime.Today, DateTime.Today.AddDays(6)));
        workbook.ToggleViewCommand.Execute();
        Assert.True(workbook.IsWorkingShiftsListView);
    }

    private static void ShowsWhoIsOffDuty(WorkbookViewModel workbook)
    {
        workbook.ToggleOffDutyEmployeesCommand.Execute();

        Assert.True(workbook.IsOffDutyEmployeesViewVisible);
        Assert.NotEmpty(workbook.OffDutyEmployeesDayGroups.Single());
        Assert.All(workbook.OffDutyEmployeesDayGroups.Single(), employee => Assert.Equal(DateTime.Today, employee.DisplayDate.Date));
        workbook.ToggleOffDutyEmployeesCommand.Execute();
        Assert.False(workbook.IsOffDutyEmployeesViewVisible);
    }

    [Fact]
    public void The_workbook_shows_who_works_on_the_chosen_day()
    {
        using var ui = new UiThread();
        ShowsWhoWorksOnTheChosenDay(ui, Loaded(ui, (WorkbookViewModel)StartInDemoAt<WorkbookPage>(nameof(WorkbookPage)).BindingContext));
    }

    [Fact]
    public void The_workbook_shows_who_is_off_duty()
    {
        using var ui = new UiThread();
        ShowsWhoIsOffDuty(Loaded(ui, (WorkbookViewModel)StartInDemoAt<WorkbookPage>(nameof(WorkbookPage)).BindingContext));
    }

    public sealed class Demo : IClassFixture<BackendFixture>
    {
        private readonly BackendFixture _App;

        public Demo(BackendFixture app) => _App = app;

        [Fact]
        public void The_workbook_shows_who_works_and_who_is_off_duty()
        {
            using var ui = new UiThread();
            _App.Get<IAppStates>().CurrentState = AppState.Demo;
            var workbook = new WorkbookViewModel(_App.Get<IWorkbookService>(), _App.Get<IConfigService>(),
                new WorkingShiftViewModelFactory(), new OffDutyEmployeesViewModelFactory());
            workbook.OnViewModelAssigned();

            ShowsWhoWorksOnTheChosenDay(ui, Loaded(ui, workbook));
            ShowsWhoIsOffDuty(workbook);
        }
    }
}
