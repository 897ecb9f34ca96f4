/*
 * Code-behind for the availability calendar page; it passes its injected view model to the base
 * page constructor.
 */
namespace LanreRix.UI.Pages.Availability.Views;

using BaseClasses.Pages;
using ViewModels;

public partial class AvailabilityCalendarPage : AppContentPage
{
    public AvailabilityCalendarPage(AvailabilityCalendarViewModel viewModel)
        : base(viewModel)
    {
        // Builds the controls declared in this page's XAML markup.
        InitializeComponent();
    }
}
