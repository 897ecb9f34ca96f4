/*
 * Page showing a given yes please, built from its XAML markup.
 */
using LanreRix.UI.BaseClasses.Pages;

namespace LanreRix.UI.Pages.YesPlease.Views;

public partial class YesPleaseRequestDetailsPage : AppContentPage
{
    public YesPleaseRequestDetailsPage() : base(null)
    {
        InitializeComponent();
    }
}
