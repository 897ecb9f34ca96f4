using LanreRix.UI.Pages.Availability.ViewModels;

using Microsoft.Maui.Controls.Xaml;
namespace LanreRix.UI.Pages.Availability.Views;

[XamlFilePath("UI\\Pages\\Availability\\Views\\AvailabilityCalendarView.xaml")]
public sealed partial class AvailabilityCalendarView : ContentView
{
}
