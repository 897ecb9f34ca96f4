/*
 * Code-behind for a page whose view model arrives through the constructor and is handed to the
 * base page.
 */
using LanreRix.UI.BaseClasses.Pages;
using LanreRix.UI.Pages.BankList.ViewModels;

namespace LanreRix.UI.Pages.BankList
{
    public partial class BankListPage : AppContentPage
    {
        public BankListPage(BankListViewModel viewModel)
            : base(viewModel)
        {
            // Builds the controls declared in this page's XAML markup.
            InitializeComponent();
        }
    }
}
