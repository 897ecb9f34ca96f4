namespace LanreRix.UI.Views.ListPageControl.ViewModels;

/// <summary>
///     An item of the list page: the item itself, the name it is shown by, and its icon.
/// </summary>
public sealed class ListItemViewModel
{
    public ListItemViewModel(object item, string? displayName, string icon)
    {
        // A null name becomes empty, so the search filter never calls Contains on null; the icon
        // is kept as given.
        Item = item ?? throw new ArgumentNullException(nameof(item));
        DisplayName = displayName ?? string.Empty;
        Icon = icon;
    }

    public object Item { get; }

    public string DisplayName { get; }

    public string Icon { get; }
}
