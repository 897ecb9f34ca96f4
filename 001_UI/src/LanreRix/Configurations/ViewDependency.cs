using LanreRix.UI.Pages.HourList;
using LanreRix.UI.Pages.HourList.ViewModels;
using LanreRix.UI.Pages.Rooted;
using LanreRix.UI.Pages.Workbook.ViewModels;
using LanreRix.UI.Pages.Workbook.Views;
using Microsoft.Extensions.DependencyInjection;

namespace LanreRix.Configurations;

/// <summary>
///     The pages and their view models; each page is reachable by its route, the page's class name.
/// </summary>
public static class ViewDependency
{
    public static void Register(IServiceCollection container)
    {
        RegisterPage<RootedDevicePage>(container);

        container.AddTransient<HourListViewModel>();
        RegisterPage<HourListPage>(container);
        RegisterPage<AccountingItemPage>(container);
        container.AddTransient<WorkbookViewModel>();
        RegisterPage<WorkbookPage>(container);
    }

    private static void RegisterPage<TPage>(IServiceCollection container)
        where TPage : Page
    {
        container.AddTransient<TPage>();
        Routing.RegisterRoute(typeof(TPage).Name, typeof(TPage));
    }
}
