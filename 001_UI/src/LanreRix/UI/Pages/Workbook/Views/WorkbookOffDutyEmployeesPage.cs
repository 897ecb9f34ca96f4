/*
 * Reusable MAUI content view; its constructor builds the layout through InitializeComponent.
 */
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Pages.Workbook.Views;

public partial class WorkbookOffDutyEmployeesPage : ContentView
{
	public WorkbookOffDutyEmployeesPage()
	{
		InitializeComponent();
	}
}
