using Galbemex.Wfm.LanreRix.Logic.Absence;
using Galbemex.Wfm.LanreRix.Logic.Calendar;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.Mvvm;
using LanreRix.Tests.Backend;
using LanreRix.Tests.Start;
using LanreRix.UI.Pages.Calendar.DomainModels;
using LanreRix.UI.Pages.Calendar.Factories;
using LanreRix.UI.Pages.Common.Models;

namespace LanreRix.Tests.Calendar;

/// <summary>What the calendar pages rest on, in demo mode: the events' view models and a new absence request among them.</summary>
[Collection(AppCollection.Name)]
public class CalendarRuleTests : IClassFixture<BackendFixture>
{
    private readonly BackendFixture _App;

    public CalendarRuleTests(BackendFixture app)
    {
        _App = app;
        _App.Get<IAppStates>().CurrentState = AppState.Demo;
    }

    private async Task<List<IEventViewModel>> EventViewModelsAsync(DateTime start, DateTime end)
    {
        var events = await _App.Get<ICalendarService>().GetEventsAsync(start, end, CancellationToken.None);
        return events.SelectMany(p => new EventViewModelFactory().Create(new OwnerContext(), p)).ToList();
    }

    [Fact]
    public async Task The_demo_months_scenarios_become_the_calendars_event_view_models()
    {
        var month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

        var events = await EventViewModelsAsync(month, month.AddMonths(1));

        Assert.Contains(events, p => p is PlannedShiftEventViewModel);
        Assert.Contains(events, p => p is PlannedAbsenceEventViewModel);
        Assert.Contains(events, p => p is AbsenceRequestEventViewModel { IsActive: true });
        Assert.Contains(events, p => p is ExtraRequestEventViewModel);
        Assert.Contains(events, p => p is PlannedCalloutEventViewModel || p is CalloutRequestEventViewModel);
        Assert.All(events, p => Assert.True(p.End >= month.AddDays(-1) && p.DisplayDate < month.AddMonths(1).AddDays(1)));
    }

    [Fact]
    public async Task A_created_absence_request_is_among_the_calendars_events()
    {
        var domainModel = new AbsenceDomainModel(_App.Get<IAbsenceService>(), _App.Get<ICalendarService>());
        var department = (await domainModel.GetDepartmentModels()).First();
        var code = (await domainModel.GetAbsenceCodeModels(department.Code)).First(p => p.ChildRequirement is null && !p.AbsenceProperties.Any(a => a.IsRequired));
        var date = DateTime.Today.AddDays(40);

        int Requests(IEnumerable<IEventViewModel> events) => events.Count(p => p is AbsenceRequestEventViewModel && p.DisplayDate == date);
        var before = Requests(await EventViewModelsAsync(date, date.AddDays(1)));

        var request = await domainModel.CreateAbsenceRequest(new(date, date.AddDays(1)), true, 1, code.Code, department.Code, null, "dentist", null, []);

        Assert.NotNull(request);
        Assert.Equal(before + 1, Requests(await EventViewModelsAsync(date, date.AddDays(1))));
    }
}
