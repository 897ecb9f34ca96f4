/*
 * Code-behind for the calendar list view, whose constructor builds its XAML-declared content.
 */
using LanreRix.UI.Pages.Calendar.TemplateSelectors;
using LanreRix.UI.Pages.Calendar.ViewModels;

namespace LanreRix.UI.Pages.Calendar.Views;

public partial class CalendarListView : ContentView
{
    public CalendarListView()
    {
        InitializeComponent();
    }
}
