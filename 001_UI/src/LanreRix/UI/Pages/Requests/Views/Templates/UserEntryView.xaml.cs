using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace LanreRix.UI.Pages.Requests.Views.Templates
{
	/// <summary>
	/// Template for a message the user wrote.
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class UserEntryView : DataTemplate
	{
		public UserEntryView()
		{
			InitializeComponent();
		}
	}
}
