using LanreRix.UI.BaseClasses.Pages;

namespace LanreRix.UI.Views.ListPageControl;

/// <summary>
///     A searchable list to pick one item from; its view model comes with the navigation.
/// </summary>
public partial class ListPage : AppContentPage
{
    /// <summary>
    /// Passes null to the base page; no view model is set by this constructor.
    /// </summary>
    public ListPage() : base(null) => InitializeComponent();
}
