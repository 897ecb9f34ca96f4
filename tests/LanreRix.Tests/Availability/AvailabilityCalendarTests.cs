using Galbemex.Wfm.LanreRix.Logic.Availability.Enums;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using LanreRix.Tests.Backend;
using LanreRix.Tests.Start;
using LanreRix.UI.Pages.Availability.ViewModels;
using LanreRix.UI.Pages.Availability.Views;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui;

namespace LanreRix.Tests.Availability;

/// <summary>My availability calendar (J23): the day types of the selected date with their availability; a tap registers the next one.</summary>
[Collection(AppCollection.Name)]
public class AvailabilityCalendarTests : IClassFixture<BackendFixture>
{
    private readonly BackendFixture _App;

    public AvailabilityCalendarTests(BackendFixture app) => _App = app;

    // The demo has day and evening available on the 1st of each month, nothing for the night.
    private static DateTime FirstOfNextMonth => new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(1);

    internal static async Task Until(Func<bool> condition)
    {
        for (var i = 0; i < 100 && !condition(); i++)
        {
            await Task.Delay(50);
        }

        Assert.True(condition());
    }

    private static async Task ShowsTheDemoAvailabilityAndRegisters(AvailabilityCalendarViewModel calendar)
    {
        calendar.SelectedDate = FirstOfNextMonth;
        await Until(() => calendar.CalendarDays.Count == 3 && calendar.CalendarDays[0].Date == FirstOfNextMonth);

        Assert.Equal(["Day:Available", "Evening:Available", "Night:Undecided"], calendar.CalendarDays.Select(d => $"{d.LongName}:{d.Availability}"));
        var night = calendar.CalendarDays[2];
        calendar.AvailabilityCommand.Execute(night);
        await Until(() => night.Availability == AvailabilityStatus.Available);
    }

    [Fact]
    public async Task The_availability_calendar_page_shows_and_registers_my_availability_in_demo_mode()
    {
        var services = MauiProgram.CreateMauiApp().Services;
        services.GetRequiredService<IAppStates>().CurrentState = AppState.Demo;
        services.GetRequiredService<IApplication>().CreateWindow(null).Created();

        await Shell.Current.GoToAsync(nameof(AvailabilityCalendarPage));

        var page = Assert.IsType<AvailabilityCalendarPage>(Shell.Current.CurrentPage);
        await ShowsTheDemoAvailabilityAndRegisters(Assert.IsType<AvailabilityCalendarViewModel>(page.BindingContext));
    }

    [Fact]
    public async Task The_calendar_view_model_shows_and_registers_the_demo_availability()
    {
        _App.Get<IAppStates>().CurrentState = AppState.Demo;
        var calendar = ActivatorUtilities.CreateInstance<AvailabilityCalendarViewModel>(_App.Get<IServiceProvider>());
        await calendar.OnViewModelAssigned();

        await ShowsTheDemoAvailabilityAndRegisters(calendar);
    }
}
