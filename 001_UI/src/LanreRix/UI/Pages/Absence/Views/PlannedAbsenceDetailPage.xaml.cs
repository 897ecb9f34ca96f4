/*
 * Loads the planned absence detail page's XAML, passing null to its base.
 */
using LanreRix.UI.BaseClasses.Pages;

namespace LanreRix.UI.Pages.Absence.Views;

public partial class PlannedAbsenceDetailPage : AppContentPage
{
    public PlannedAbsenceDetailPage() : base(null)
    {
        InitializeComponent();
    }
}
