/*
 * Code-behind for a modal MAUI page whose layout is declared in XAML.
 */
using Microsoft.Maui.Controls;
using LanreRix.UI.BaseClasses.Pages;
using LanreRix.UI.Pages.Extra.ViewModels;

namespace LanreRix.UI.Pages.Extra.Views;

public partial class EditExtraRequestPage : AppModalContentPage
{
    #region Constructor

    public EditExtraRequestPage() : base(null)
    {
        // Builds the controls declared in the paired XAML; without this call the page shows
        // nothing.
        InitializeComponent();
    }

    #endregion
}
