/*
 * Loads the create availability page's XAML, passing null to its modal base.
 */
using LanreRix.UI.BaseClasses.Pages;

namespace LanreRix.UI.Pages.Availability.Views;

public partial class CreateAvailabilityPage : AppModalContentPage
{
    public CreateAvailabilityPage() : base(null)
    {
        InitializeComponent();
    }
}
