using System.Collections.Generic;
using LanreRix.UI.BaseClasses.ComponentModel;

namespace LanreRix.UI.BaseClasses.Pages;

/// <summary>
///     Base of the app's pages: binds the page to its view model, given at construction or passed by the navigation
///     (query parameter "ViewModel"), and tells the view model when it is assigned and when its page appears.
/// </summary>
public class AppContentPage : ContentPage, IQueryAttributable
{
    public const string ViewModelParameter = "ViewModel";

    public AppContentPage(AppPageViewModel viewModel)
    {
        if (viewModel != null)
        {
            AssignViewModel(viewModel);
        }
    }

    public void ApplyQueryAttributes(IDictionary<string, object> query)
    {
        if (query.TryGetValue(ViewModelParameter, out var viewModel))
        {
            AssignViewModel(viewModel);
        }
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        (BindingContext as AppPageViewModel)?.OnPageAppearing();
    }

    private async void AssignViewModel(object viewModel)
    {
        BindingContext = viewModel;

        if (viewModel is AppPageViewModel appPageViewModel)
        {
            await appPageViewModel.OnViewModelAssigned();
        }
    }
}
