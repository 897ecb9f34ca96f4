/*
 * Detail page for callout requests whose constructor only builds its XAML-declared layout.
 */
using LanreRix.Resources;
using LanreRix.UI.BaseClasses.Pages;
using LanreRix.UI.Pages.Callouts.ViewModels;

namespace LanreRix.UI.Pages.Callouts.Views;

public partial class CalloutRequestDetailPage : AppContentPage
{
    public CalloutRequestDetailPage() : base(null)
    {
        // Creates the controls declared in the paired XAML markup.
        InitializeComponent();
    }
}
