/*
 * Modal content page for editing a callout request, with its layout and controls defined in the
 * paired XAML markup.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using LanreRix.UI.BaseClasses.Pages;
using LanreRix.UI.Converters;
using LanreRix.UI.Pages.Callouts.ViewModels;
using LanreRix.UI.Pages.CalendarDetails.Views;
using LanreRix.UI.Views;

namespace LanreRix.UI.Pages.Callouts.Views;

public partial class CalloutRequestEditPage : AppModalContentPage
{
    public CalloutRequestEditPage()
        : base(null)
    {
        // Builds the XAML-declared controls; without this call the page shows nothing and named
        // elements stay null.
        InitializeComponent();
    }
}
