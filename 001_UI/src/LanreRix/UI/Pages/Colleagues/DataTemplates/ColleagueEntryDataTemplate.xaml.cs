/*
 * Code-behind for a DataTemplate; InitializeComponent loads its content from the paired XAML.
 */
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Pages.Colleagues.DataTemplates
{
	public partial class ColleagueEntryDataTemplate : DataTemplate
	{
		public ColleagueEntryDataTemplate()
		{
			InitializeComponent();
		}
	}
}
