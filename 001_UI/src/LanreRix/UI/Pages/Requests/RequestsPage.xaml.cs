/*
 * Code-behind for the requests list page: the constructor takes a RequestsViewModel and passes it
 * to the AppContentPage base constructor, then builds the page from its compiled XAML.
 */
using LanreRix.UI.BaseClasses.Pages;
using LanreRix.UI.Pages.Requests.ViewModels;
using Microsoft.Maui.Controls.Xaml;
using LanreRix.UI.Pages.Requests.TemplateSelectors;
using LanreRix.Resources;
using LanreRix.UI.Pages.Requests.Views.Templates;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui;
using Microsoft.Maui.Controls.Internals;
using LanreRix.UI.Views;

namespace LanreRix.UI.Pages.Requests
{
	/// <summary>
	/// Page for displaying a list of requests.
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RequestsPage : AppContentPage
	{
		public RequestsPage(RequestsViewModel viewModel) : base(viewModel)
		{
			// Loads the XAML layout, which happens only after the base constructor has received
			// the view model.
			InitializeComponent();
		}
	}
}
