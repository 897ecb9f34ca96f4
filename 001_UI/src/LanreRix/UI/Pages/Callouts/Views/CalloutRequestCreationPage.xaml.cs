/*
 * Code-behind for a modal page whose constructor only loads its XAML layout.
 */
using LanreRix.UI.BaseClasses.Pages;

namespace LanreRix.UI.Pages.Callouts.Views;

public partial class CalloutRequestCreationPage : AppModalContentPage
{
    /// <summary>
    /// The base constructor receives null and runs before InitializeComponent builds the layout.
    /// </summary>
    public CalloutRequestCreationPage() : base(null) => InitializeComponent();
}
