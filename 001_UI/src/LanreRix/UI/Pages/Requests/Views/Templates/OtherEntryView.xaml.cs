using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace LanreRix.UI.Pages.Requests.Views.Templates
{
	/// <summary>
	/// Template for an message received from an approver/other people.
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class OtherEntryView : DataTemplate
	{
		public OtherEntryView()
		{
			InitializeComponent();
		}
	}
}
