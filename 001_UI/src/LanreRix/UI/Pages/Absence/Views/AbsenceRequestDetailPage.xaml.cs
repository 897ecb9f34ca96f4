/*
 * Code-behind for a MAUI page that loads its XAML layout and passes null to its base constructor.
 */
using LanreRix.UI.BaseClasses.Pages;
using LanreRix.UI.Converters;
using LanreRix.UI.Pages.Absence.ViewModels;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Pages.Absence.Views;

public partial class AbsenceRequestDetailPage : AppContentPage
{
    public AbsenceRequestDetailPage() : base(null)
    {
        // Builds the controls declared in the page's XAML, so they exist before the page is shown.
        InitializeComponent();
    }
}
