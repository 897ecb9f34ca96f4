/*
 * Code-behind for a .NET MAUI content view whose layout is declared in XAML.
 */
using LanreRix.UI.Pages.Calendar.ViewModels;
using LanreRix.UI.Pages.Common.Models;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Pages.Calendar.Views;

public partial class CalendarDayView : ContentView
{
    public CalendarDayView()
    {
        // Builds the XAML-declared children; named elements stay null until this runs.
        InitializeComponent();
    }
}
