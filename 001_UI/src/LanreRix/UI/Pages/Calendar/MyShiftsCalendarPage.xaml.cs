/*
 * Calendar page for shifts: passes the service provider and MyShiftsCalendarViewModel type to
 * CommonCalendarPage, then loads its XAML-defined controls.
 */
using LanreRix.UI.BaseClasses.Pages;
using LanreRix.UI.Pages.Calendar.ViewModels;

namespace LanreRix.UI.Pages.Calendar;

public partial class MyShiftsCalendarPage : CommonCalendarPage
{
    public MyShiftsCalendarPage(IServiceProvider serviceProvider) : base(serviceProvider, typeof(MyShiftsCalendarViewModel))
    {
        // The base constructor has already finished by this point, so its setup comes before the
        // XAML controls are created.
        InitializeComponent();
    }
}
