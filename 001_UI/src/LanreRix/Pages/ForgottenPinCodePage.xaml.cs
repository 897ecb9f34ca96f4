namespace LanreRix.Pages;

/// <summary>
///     Tells the user who has forgotten the PIN code how to get back into the app.
/// </summary>
public partial class ForgottenPinCodePage
{
    public ForgottenPinCodePage()
    {
        InitializeComponent();
    }
}
