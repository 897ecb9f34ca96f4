/*
 * Code-behind for a XAML page whose constructor only builds the markup-defined UI.
 */
namespace LanreRix.UI.Pages.Rooted;

public partial class RootedDevicePage
{
    public RootedDevicePage()
    {
        // Loads the XAML-declared controls before the page is used.
        InitializeComponent();
    }
}
