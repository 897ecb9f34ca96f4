/*
 * Page code-behind that builds its XAML layout, passing null to the base page.
 */
using LanreRix.UI.BaseClasses.Pages;
using LanreRix.UI.Pages.Callouts.ViewModels;

namespace LanreRix.UI.Pages.Callouts.Views;

public partial class PlannedCalloutDetailPage : AppContentPage
{
    public PlannedCalloutDetailPage() : base(null)
    {
        InitializeComponent();
    }
}
