/*
 * A MAUI content view whose controls are declared in its paired XAML markup.
 */
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Pages.Workbook.Views;

public partial class WorkbookListView : ContentView
{
    public WorkbookListView()
    {
        // Builds those XAML-declared controls when the view is constructed.
        InitializeComponent();
    }
}
