/*
 * Builds the hour list page from its markup around the injected view model, handed to its base.
 */
using LanreRix.UI.BaseClasses.Pages;
using LanreRix.UI.Pages.HourList.ViewModels;

namespace LanreRix.UI.Pages.HourList;

public partial class HourListPage : AppContentPage
{
    public HourListPage(HourListViewModel viewModel)
        : base(viewModel)
    {
        InitializeComponent();
    }
}
