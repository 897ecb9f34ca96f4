using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace LanreRix.UI.Pages.Requests.Views.Templates
{
	/// <summary>
	/// Template for a request in the request list; a tap opens the request's detail.
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RequestEntryView : DataTemplate
	{
		public RequestEntryView()
		{
			InitializeComponent();
		}
	}
}
