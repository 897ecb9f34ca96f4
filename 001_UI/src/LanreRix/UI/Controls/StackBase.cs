namespace LanreRix.UI.Controls;

/// <summary>
///     A section of a page: its children under a title.
/// </summary>
public class StackBase : StackLayout
{
    public static readonly BindableProperty TitleProperty = BindableProperty.Create(
        nameof(Title),
        typeof(string),
        typeof(StackBase));

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }
}
