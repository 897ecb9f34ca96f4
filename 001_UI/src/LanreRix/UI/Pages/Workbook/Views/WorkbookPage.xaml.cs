/*
 * Creates the workbook page: the base page takes the view model first, then the XAML layout loads.
 */
using LanreRix.UI.Pages.Workbook.ViewModels;

namespace LanreRix.UI.Pages.Workbook.Views;

public partial class WorkbookPage
{
    public WorkbookPage(WorkbookViewModel viewModel)
        : base(viewModel)
    {
        this.InitializeComponent();
    }
}
