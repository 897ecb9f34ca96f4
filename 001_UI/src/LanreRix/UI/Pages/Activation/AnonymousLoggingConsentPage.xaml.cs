/*
 * Code-behind for a XAML page that builds its markup-declared content when constructed.
 */
namespace LanreRix.UI.Pages.Activation;

public partial class AnonymousLoggingConsentPage
{
    public AnonymousLoggingConsentPage()
        : base(null)
    {
        // Named controls from the markup stay unset until this call runs.
        InitializeComponent();
    }
}
