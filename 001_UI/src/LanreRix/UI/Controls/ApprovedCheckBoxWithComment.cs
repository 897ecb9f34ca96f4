/*
 * Shows the Comment bindable property as the text of a label. The label's binding uses the control
 * itself as its source, so the label follows Comment even when the binding context differs.
 */
namespace LanreRix.UI.Controls;

/// <summary>
///     An approval mark with the comment that goes with it.
/// </summary>
public class ApprovedCheckBoxWithComment : ContentView
{
    public static readonly BindableProperty CommentProperty = BindableProperty.Create(
        nameof(Comment),
        typeof(string),
        typeof(ApprovedCheckBoxWithComment));

    public ApprovedCheckBoxWithComment()
    {
        Content = new Label();
        Content.SetBinding(Label.TextProperty, new Binding(nameof(Comment), source: this));
    }

    public string Comment
    {
        get => (string)GetValue(CommentProperty);
        set => SetValue(CommentProperty, value);
    }
}
