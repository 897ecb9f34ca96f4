/*
 * A page that hands the colleagues view model to its base page, then builds its XAML layout.
 */
using LanreRix.Resources;
using LanreRix.UI.BaseClasses.Pages;
using LanreRix.UI.Pages.Colleagues.ViewModels;


namespace LanreRix.UI.Pages.Colleagues;

public partial class PhoneListPage : AppContentPage
{
	public PhoneListPage(ColleaguesViewModel viewModel) : base(viewModel)
	{
		this.InitializeComponent();
	}
}
