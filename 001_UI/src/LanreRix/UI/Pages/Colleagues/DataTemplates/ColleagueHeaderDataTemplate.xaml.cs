namespace LanreRix.UI.Pages.Colleagues.DataTemplates;

using Microsoft.Maui.Layouts;

using ViewModels;

/// <summary>
/// Header row for a group of colleagues, showing the group's display name.
/// </summary>
public partial class ColleagueHeaderDataTemplate : DataTemplate
{
	public ColleagueHeaderDataTemplate()
	{
		// Loads the XAML markup; without it the template defines no content.
		this.InitializeComponent();
	}
}
