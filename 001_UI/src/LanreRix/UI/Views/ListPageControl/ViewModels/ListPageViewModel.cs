/*
 * Holds the items of the pick-one list page, filtered by the search text, and on a pick stores the
 * chosen item in the shared domain model, where the page's opener awaits it, before navigating
 * back.
 */
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.ExtensionMethods;
using LanreRix.UI.BaseClasses.ComponentModel;
using LanreRix.UI.Views.ListPageControl.DomainModels;

namespace LanreRix.UI.Views.ListPageControl.ViewModels;

/// <summary>
///     The list page: the items whose name holds the search text; picking one returns it and goes back.
/// </summary>
public sealed class ListPageViewModel : AppPageViewModel
{
    private readonly ListPageDomainModel _DomainModel;
    private readonly IProperty<string> _SearchText;
    private readonly IReadableProperty<IReadOnlyList<ListItemViewModel>> _Items;

    public ListPageViewModel(ListPageDomainModel domainModel, IReadOnlyList<ListItemViewModel> listItems, string headerText, string searchBarPlaceHolder)
    {
        ArgumentNullException.ThrowIfNull(listItems);
        _DomainModel = domainModel ?? throw new ArgumentNullException(nameof(domainModel));
        HeaderText = headerText;
        SearchBarPlaceHolder = searchBarPlaceHolder;

        _SearchText = Property(nameof(SearchText), string.Empty);
        // The filter reads the search text each time; an empty text matches every item, and
        // matching ignores case by the current culture, so "an" finds both "Hansen" and "ANDERS".
        _Items = Computed<IReadOnlyList<ListItemViewModel>>(nameof(Items),
            new Func<IReadOnlyList<ListItemViewModel>>(() => listItems.Where(item => item.DisplayName.Contains(_SearchText.Value ?? string.Empty, StringComparison.CurrentCultureIgnoreCase)).ToList()));

        SelectItemCommand = new Command(async parameter =>
        {
            // A parameter that is not a list item is passed on as null; the domain model keeps
            // only the first result set.
            _DomainModel.SetSelectedItem(parameter as ListItemViewModel);
            await Shell.Current.GoBackAsync();
        });
    }

    public string HeaderText { get; }

    public string SearchBarPlaceHolder { get; }

    public string SearchText
    {
        get => _SearchText.Value;
        set => _SearchText.Value = value;
    }

    public IReadOnlyList<ListItemViewModel> Items => _Items.Value;

    public Command SelectItemCommand { get; }
}
