/*
 * Drives the demo app from the availability calendar into registering availability. It selects a
 * date three days ahead and waits for that date's three day types. It opens the third one's
 * registration and checks that the registration carries the same date. Then it saves with a
 * comment and waits for the shell to show the calendar's view model again.
 */
using LanreRix.Tests.Start;
using LanreRix.UI.Pages.Availability.ViewModels;
using LanreRix.UI.Pages.Availability.Views;

namespace LanreRix.Tests.Availability;

/// <summary>Register availability for a day (J24): a tapped day type opens the registration for its date; saving goes back to the calendar.</summary>
[Collection(AppCollection.Name)]
public class CreateAvailabilityTests
{
    [Fact]
    public void A_tapped_day_opens_the_registration_for_its_date_and_saving_returns_to_the_calendar_in_demo_mode()
    {
        var date = DateTime.Today.AddDays(3);
        using var app = new TestApp();
        var calendar = app.GoTo<AvailabilityCalendarViewModel>(nameof(AvailabilityCalendarPage));
        calendar.SelectedDate = date;
        app.Until(() => calendar.CalendarDays.Count == 3 && calendar.CalendarDays[0].Date == date);

        // Index 2 is the third day type of the selected date. Opening its details is expected to
        // push the registration page bound to a CreateAvailabilityViewModel.
        calendar.NavigateToDetailsCommand.Execute(calendar.CalendarDays[2]);
        app.Until(() => app.Shell.CurrentPage?.BindingContext is CreateAvailabilityViewModel);
        var create = app.Page<CreateAvailabilityViewModel>();
        Assert.Equal(date, create.Date);

        create.Comment = "night watch";
        ((System.Windows.Input.ICommand)create.SaveCommand).Execute(null);
        // Compares by reference: saving must return to the same calendar view model instance that
        // was navigated to at the start, not a new one.
        app.Until(() => app.Shell.CurrentPage?.BindingContext == calendar);
    }
}
