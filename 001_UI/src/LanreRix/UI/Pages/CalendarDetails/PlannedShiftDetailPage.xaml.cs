/*
 * Builds the planned shift detail page from its markup, passing no view model to its base.
 */
using LanreRix.UI.BaseClasses.Pages;

namespace LanreRix.UI.Pages.CalendarDetails;

public partial class PlannedShiftDetailPage : AppContentPage
{
    public PlannedShiftDetailPage() : base(null)
    {
        InitializeComponent();
    }
}
