/*
 * Shows the available-shifts calendar by passing the service provider and the view model type to
 * the shared calendar base page.
 */
using LanreRix.UI.Pages.Calendar.ViewModels;

namespace LanreRix.UI.Pages.Calendar;

public partial class AvailableShiftsPage : LanreRix.UI.BaseClasses.Pages.CommonCalendarPage
{
    public AvailableShiftsPage(IServiceProvider serviceProvider) : base(serviceProvider, typeof(AvailableShiftsCalendarViewModel))
    {
        // Builds the controls declared in the markup half of this partial class.
        InitializeComponent();
    }
}
