// Stands in for MAUI's controls (Microsoft.Maui.Controls is not served here): the properties the app's code sets and
// binds are kept; nothing is drawn and nobody taps, the host drives the app through its view models.
using System.Collections;
using System.Windows.Input;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls;

public class ContentView : Compatibility.Layout
{
    public static readonly BindableProperty ContentProperty = BindableProperty.Of<ContentView>(nameof(Content), typeof(View), propertyChanged: Element.OnChildChanged);

    public View Content { get => (View)GetValue(ContentProperty)!; set => SetValue(ContentProperty, value); }
}

public class Frame : ContentView
{
}

public class Border : View
{
    public static readonly BindableProperty ContentProperty = BindableProperty.Of<Border>(nameof(Content), typeof(View), propertyChanged: Element.OnChildChanged);

    public View Content { get => (View)GetValue(ContentProperty)!; set => SetValue(ContentProperty, value); }
}

public class ScrollView : Compatibility.Layout
{
    public static readonly BindableProperty ContentProperty = BindableProperty.Of<ScrollView>(nameof(Content), typeof(View), propertyChanged: Element.OnChildChanged);
    public static readonly BindableProperty OrientationProperty = BindableProperty.Of<ScrollView>(nameof(Orientation), typeof(ScrollOrientation));

    public View Content { get => (View)GetValue(ContentProperty)!; set => SetValue(ContentProperty, value); }
    public ScrollOrientation Orientation { get => (ScrollOrientation)GetValue(OrientationProperty)!; set => SetValue(OrientationProperty, value); }
}

public class Label : View
{
    public static readonly BindableProperty TextProperty = BindableProperty.Of<Label>(nameof(Text), typeof(string));
    public static readonly BindableProperty TextColorProperty = BindableProperty.Of<Label>(nameof(TextColor), typeof(Color));
    public static readonly BindableProperty FontSizeProperty = BindableProperty.Of<Label>(nameof(FontSize), typeof(double));
    public static readonly BindableProperty LineBreakModeProperty = BindableProperty.Of<Label>(nameof(LineBreakMode), typeof(LineBreakMode), LineBreakMode.WordWrap);
    public static readonly BindableProperty VerticalTextAlignmentProperty = BindableProperty.Of<Label>(nameof(VerticalTextAlignment), typeof(TextAlignment));

    public string Text { get => (string)GetValue(TextProperty)!; set => SetValue(TextProperty, value); }
    public Color TextColor { get => (Color)GetValue(TextColorProperty)!; set => SetValue(TextColorProperty, value); }
    public double FontSize { get => (double)GetValue(FontSizeProperty)!; set => SetValue(FontSizeProperty, value); }
    public LineBreakMode LineBreakMode { get => (LineBreakMode)GetValue(LineBreakModeProperty)!; set => SetValue(LineBreakModeProperty, value); }
    public TextAlignment VerticalTextAlignment { get => (TextAlignment)GetValue(VerticalTextAlignmentProperty)!; set => SetValue(VerticalTextAlignmentProperty, value); }
}

public class Editor : View
{
    public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(Editor), defaultBindingMode: BindingMode.TwoWay);
    public static readonly BindableProperty TextColorProperty = BindableProperty.Of<Editor>(nameof(TextColor), typeof(Color));

    public string Text { get => (string)GetValue(TextProperty)!; set => SetValue(TextProperty, value); }
    public Color TextColor { get => (Color)GetValue(TextColorProperty)!; set => SetValue(TextColorProperty, value); }
}

public class Button : View
{
    public static readonly BindableProperty TextProperty = BindableProperty.Of<Button>(nameof(Text), typeof(string));
    public static readonly BindableProperty TextColorProperty = BindableProperty.Of<Button>(nameof(TextColor), typeof(Color));
    /// <summary>
    /// Setting a command here does not subscribe to its CanExecuteChanged, unlike MAUI, where the
    /// button follows CanExecute to turn IsEnabled on and off.
    /// </summary>
    public static readonly BindableProperty CommandProperty = BindableProperty.Of<Button>(nameof(Command), typeof(ICommand));
    public static readonly BindableProperty CommandParameterProperty = BindableProperty.Of<Button>(nameof(CommandParameter), typeof(object));

    public string Text { get => (string)GetValue(TextProperty)!; set => SetValue(TextProperty, value); }
    public Color TextColor { get => (Color)GetValue(TextColorProperty)!; set => SetValue(TextColorProperty, value); }
    public ICommand Command { get => (ICommand)GetValue(CommandProperty)!; set => SetValue(CommandProperty, value); }
    public object CommandParameter { get => GetValue(CommandParameterProperty)!; set => SetValue(CommandParameterProperty, value); }
}

public class Image : View
{
    public static readonly BindableProperty SourceProperty = BindableProperty.Of<Image>(nameof(Source), typeof(ImageSource));

    public ImageSource Source { get => (ImageSource)GetValue(SourceProperty)!; set => SetValue(SourceProperty, value); }
}

public class ImageButton : View
{
    public static readonly BindableProperty SourceProperty = BindableProperty.Of<ImageButton>(nameof(Source), typeof(ImageSource));
    public static readonly BindableProperty CommandProperty = BindableProperty.Of<ImageButton>(nameof(Command), typeof(ICommand));

    public ImageSource Source { get => (ImageSource)GetValue(SourceProperty)!; set => SetValue(SourceProperty, value); }
    public ICommand Command { get => (ICommand)GetValue(CommandProperty)!; set => SetValue(CommandProperty, value); }
}

public class ImageSource : Element
{
    public string? File { get; private init; }

    public static ImageSource FromFile(string file) => new() { File = file };

    /// <summary>
    /// Any string becomes a file source in this stub, unlike MAUI, where an absolute URI that is
    /// not a file URI gives a URI image source and only other strings give a file source.
    /// </summary>
    public static implicit operator ImageSource(string file) => FromFile(file);
}

public enum SelectionMode { None, Single, Multiple }

public class ItemsView : View
{
    public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Of<ItemsView>(nameof(ItemsSource), typeof(IEnumerable));
    public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Of<ItemsView>(nameof(ItemTemplate), typeof(DataTemplate));
    public static readonly BindableProperty EmptyViewProperty = BindableProperty.Of<ItemsView>(nameof(EmptyView), typeof(object));

    public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty)!; set => SetValue(ItemsSourceProperty, value); }
    public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty)!; set => SetValue(ItemTemplateProperty, value); }
    public object EmptyView { get => GetValue(EmptyViewProperty)!; set => SetValue(EmptyViewProperty, value); }
}

public class CollectionView : ItemsView
{
    public static readonly BindableProperty SelectionModeProperty = BindableProperty.Of<CollectionView>(nameof(SelectionMode), typeof(SelectionMode));

    public SelectionMode SelectionMode { get => (SelectionMode)GetValue(SelectionModeProperty)!; set => SetValue(SelectionModeProperty, value); }
}

public abstract class Cell : Element
{
}

public class ViewCell : Cell
{
    View? _View;

    public View View
    {
        get => _View!;
        set
        {
            RemoveLogicalChild(_View);
            _View = value;
            AddLogicalChild(value);
        }
    }
}

public interface IGestureRecognizer
{
}

public class GestureRecognizer : Element, IGestureRecognizer
{
}

public sealed class TappedEventArgs : EventArgs
{
}

public class TapGestureRecognizer : GestureRecognizer
{
    public static readonly BindableProperty CommandProperty = BindableProperty.Of<TapGestureRecognizer>(nameof(Command), typeof(ICommand));
    public static readonly BindableProperty CommandParameterProperty = BindableProperty.Of<TapGestureRecognizer>(nameof(CommandParameter), typeof(object));

    public ICommand Command { get => (ICommand)GetValue(CommandProperty)!; set => SetValue(CommandProperty, value); }
    public object CommandParameter { get => GetValue(CommandParameterProperty)!; set => SetValue(CommandParameterProperty, value); }

    // Nothing is drawn, so nothing is tapped: the handlers are not kept.
    public event EventHandler<TappedEventArgs>? Tapped { add { } remove { } }
}

public static class AutomationProperties
{
    public static readonly BindableProperty IsInAccessibleTreeProperty = BindableProperty.CreateAttached("IsInAccessibleTree", typeof(bool?), typeof(AutomationProperties), null);

    public static void SetIsInAccessibleTree(BindableObject bindable, bool? value) => bindable.SetValue(IsInAccessibleTreeProperty, value);
}

[Obsolete("Use font sizes in device-independent units.")]
public enum NamedSize { Default, Micro, Small, Medium, Large, Body, Header, Title, Subtitle, Caption }

public static class Device
{
    // Plain sizes, as no screen is measured here.
    [Obsolete("Use font sizes in device-independent units.")]
    public static double GetNamedSize(NamedSize size, Type targetElementType) => size switch
    {
        NamedSize.Micro or NamedSize.Caption => 10,
        NamedSize.Small => 12,
        NamedSize.Medium or NamedSize.Subtitle => 16,
        NamedSize.Large or NamedSize.Title => 20,
        NamedSize.Header => 24,
        _ => 14
    };
}
