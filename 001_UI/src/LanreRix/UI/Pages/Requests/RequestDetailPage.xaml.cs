/*
 * Page code-behind whose constructor builds the layout declared in XAML.
 */
using LanreRix.UI.BaseClasses.Pages;

namespace LanreRix.UI.Pages.Requests;

public partial class RequestDetailPage : AppContentPage
{
    public RequestDetailPage() : base(null)
    {
        InitializeComponent();
    }
}
