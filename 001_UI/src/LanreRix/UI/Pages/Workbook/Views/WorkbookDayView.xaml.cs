/*
 * Code-behind for a MAUI view whose layout is built from its XAML markup.
 */
namespace LanreRix.UI.Pages.Workbook.Views;

public partial class WorkbookDayView : global::Microsoft.Maui.Controls.ContentView
{
    public WorkbookDayView()
    {
        // Must run first, or the XAML-declared controls stay unbuilt.
        InitializeComponent();
    }
}
