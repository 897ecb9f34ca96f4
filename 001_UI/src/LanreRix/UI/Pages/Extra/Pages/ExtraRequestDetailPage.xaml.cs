/*
 * Builds the extra request detail page from its XAML, passing null to its base.
 */
using LanreRix.UI.BaseClasses.Pages;

namespace LanreRix.UI.Pages.Extra.Pages;

public partial class ExtraRequestDetailPage : AppContentPage
{
    public ExtraRequestDetailPage() : base(null)
    {
        InitializeComponent();
    }
}
