using LanreRix.Resources;
using LanreRix.UI.BaseClasses.Pages;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Pages.Activation;

/// <summary>
/// Page to be shown to the user to accept or reject privacy policy.
/// </summary>
public partial class PrivacyPolicyPage : AppModalContentPage
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PrivacyPolicyPage" /> class.
    /// </summary>
    public PrivacyPolicyPage() : base(null) => InitializeComponent();
}
