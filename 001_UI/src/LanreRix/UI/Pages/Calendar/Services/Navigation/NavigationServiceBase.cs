using System.Threading.Tasks;
using LanreRix.ExtensionMethods;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Pages.Calendar.Services.Navigation
{
    /// <summary>
    ///     Base of the calendar's navigation services: goes from the current page to the page of a type, which gets the
    ///     given view model.
    /// </summary>
    public abstract class NavigationServiceBase
    {
        /// <summary>
        /// Uses Shell.Current, so it needs an active shell. The view model is untyped and is not
        /// checked against TPage.
        /// </summary>
        protected Task GoToAsync<TPage>(object viewModel)
            where TPage : Page
            => Shell.Current.GoToAsync<TPage>(viewModel);
    }
}
