/*
 * Code-behind for the colleagues view; it only loads the layout defined in XAML.
 */
using LanreRix.UI.Pages.Colleagues.TemplateSelectors;

namespace LanreRix.UI.Pages.Colleagues.Views;

public partial class ColleaguesView : ContentView
{
	public ColleaguesView()
	{
		InitializeComponent();
	}
}
