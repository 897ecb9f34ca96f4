using LanreRix.UI.BaseClasses.Pages;

namespace LanreRix.UI.Pages.HourList;

public partial class AccountingItemPage : AppContentPage
{
    public AccountingItemPage() : base(null)
    {
        InitializeComponent();
    }
}
