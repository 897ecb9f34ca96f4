/*
 * Modal page code-behind whose constructor passes null to its base, then loads the XAML-defined
 * layout.
 */
using LanreRix.UI.BaseClasses.Pages;

namespace LanreRix.UI.Pages.Extra.Views;

public partial class CreateExtraRequestPage : AppModalContentPage
{
	public CreateExtraRequestPage() : base(null)
	{
		InitializeComponent();
	}
}
