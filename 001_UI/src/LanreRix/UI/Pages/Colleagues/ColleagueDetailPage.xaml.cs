/*
 * Code-behind for a MAUI page whose constructor passes null to its base page and loads its XAML
 * layout.
 */
#nullable enable

using System.Runtime.CompilerServices;
using LanreRix.UI.BaseClasses.Pages;
using Microsoft.Maui.Controls.Xaml;
using LanreRix.UI.Converters;
using LanreRix.UI.Pages.Colleagues.ViewModels;

namespace LanreRix.UI.Pages.Colleagues;

public partial class ColleagueDetailPage : AppContentPage
{
    public ColleagueDetailPage() : base(null)
    {
        // Controls declared in the page's XAML exist only after this generated call runs.
        this.InitializeComponent();
    }
}
