/*
 * Modal page for sending a yes please, built from its XAML markup.
 */
using LanreRix.UI.BaseClasses.Pages;

namespace LanreRix.UI.Pages.YesPlease.Views;

public partial class CreateYesPleaseRequestPage : AppModalContentPage
{
    public CreateYesPleaseRequestPage() : base(null)
    {
        InitializeComponent();
    }
}
