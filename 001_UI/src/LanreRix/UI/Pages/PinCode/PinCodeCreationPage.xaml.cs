using LanreRix.UI.BaseClasses.Pages;

namespace LanreRix.UI.Pages.PinCode;

public partial class PinCodeCreationPage : AppModalContentPage
{
    public PinCodeCreationPage() : base(null) => InitializeComponent();
}
