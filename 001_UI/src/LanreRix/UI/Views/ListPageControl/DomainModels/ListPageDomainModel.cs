using LanreRix.UI.Views.ListPageControl.ViewModels;

namespace LanreRix.UI.Views.ListPageControl.DomainModels;

/// <summary>
///     The choice made on the list page, for the one who opened it.
/// </summary>
public sealed class ListPageDomainModel
{
    /// <summary>
    /// Completes at most once: TrySetResult ignores later calls, so the opener always sees the
    /// first choice.
    /// </summary>
    private readonly TaskCompletionSource<ListItemViewModel?> _SelectedItem = new();

    public Task<ListItemViewModel?> GetSelectedItemAsync() => _SelectedItem.Task;

    public void SetSelectedItem(ListItemViewModel? item) => _SelectedItem.TrySetResult(item);
}
