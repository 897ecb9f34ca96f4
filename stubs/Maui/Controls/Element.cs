// Stands in for MAUI's element tree (Microsoft.Maui.Controls is not served here): parents and children, so that the
// BindingContext flows from a page or shell to what it holds, and the plain visual properties the app sets.
using System.Collections.ObjectModel;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls;

public abstract class Element : BindableObject
{
    readonly List<Element> _LogicalChildren = new();
    Element? _Parent;

    public Element? Parent
    {
        get => _Parent;
        set
        {
            _Parent = value;
            if (value is not null)
            {
                SetInheritedBindingContext(this, value.BindingContext);
            }
        }
    }

    /// <summary>
    /// The value is read once, at the call, from this element's and its parents' resources and then
    /// the application's, unlike MAUI, where a dynamic resource is followed and set again when the
    /// resource or the element's parents change.
    /// </summary>
    public void SetDynamicResource(BindableProperty property, string key)
    {
        for (var element = this; element is not null; element = element.Parent)
        {
            if (element is VisualElement { HasResources: true } visual && visual.Resources.TryGetValue(key, out var value))
            {
                SetValue(property, value);
                return;
            }
        }

        if (Application.Current?.Resources.TryGetValue(key, out var appValue) == true)
        {
            SetValue(property, appValue);
        }
    }

    internal void AddLogicalChild(Element? child)
    {
        if (child is null)
        {
            return;
        }

        _LogicalChildren.Add(child);
        child.Parent = this;
    }

    internal void RemoveLogicalChild(Element? child)
    {
        if (child is not null && _LogicalChildren.Remove(child) && child.Parent == this)
        {
            child._Parent = null;
        }
    }

    protected override void OnBindingContextChanged()
    {
        foreach (var child in _LogicalChildren.ToList())
        {
            SetInheritedBindingContext(child, BindingContext);
        }

        base.OnBindingContextChanged();
    }

    internal static void OnChildChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var owner = (Element)bindable;
        owner.RemoveLogicalChild(oldValue as Element);
        owner.AddLogicalChild(newValue as Element);
    }
}

// A list whose items become children of its owner.
public sealed class ElementCollection<T> : Collection<T> where T : class
{
    readonly Element _Owner;

    internal ElementCollection(Element owner) => _Owner = owner;

    protected override void InsertItem(int index, T item)
    {
        base.InsertItem(index, item);
        _Owner.AddLogicalChild(item as Element);
    }

    protected override void SetItem(int index, T item)
    {
        _Owner.RemoveLogicalChild(this[index] as Element);
        base.SetItem(index, item);
        _Owner.AddLogicalChild(item as Element);
    }

    protected override void RemoveItem(int index)
    {
        _Owner.RemoveLogicalChild(this[index] as Element);
        base.RemoveItem(index);
    }

    protected override void ClearItems()
    {
        foreach (var item in this)
        {
            _Owner.RemoveLogicalChild(item as Element);
        }

        base.ClearItems();
    }
}

public abstract class VisualElement : Element
{
    public static readonly BindableProperty IsVisibleProperty = BindableProperty.Of<VisualElement>(nameof(IsVisible), typeof(bool), true);
    public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Of<VisualElement>(nameof(BackgroundColor), typeof(Color));
    public static readonly BindableProperty OpacityProperty = BindableProperty.Of<VisualElement>(nameof(Opacity), typeof(double), 1d);
    public static readonly BindableProperty ScaleProperty = BindableProperty.Of<VisualElement>(nameof(Scale), typeof(double), 1d);
    public static readonly BindableProperty WidthRequestProperty = BindableProperty.Of<VisualElement>(nameof(WidthRequest), typeof(double), -1d);
    public static readonly BindableProperty HeightRequestProperty = BindableProperty.Of<VisualElement>(nameof(HeightRequest), typeof(double), -1d);
    public static readonly BindableProperty StyleProperty = BindableProperty.Of<VisualElement>(nameof(Style), typeof(Style));

    ResourceDictionary? _Resources;
    IList<TriggerBase>? _Triggers;

    public bool IsVisible { get => (bool)GetValue(IsVisibleProperty)!; set => SetValue(IsVisibleProperty, value); }
    public Color BackgroundColor { get => (Color)GetValue(BackgroundColorProperty)!; set => SetValue(BackgroundColorProperty, value); }
    public double Opacity { get => (double)GetValue(OpacityProperty)!; set => SetValue(OpacityProperty, value); }
    public double Scale { get => (double)GetValue(ScaleProperty)!; set => SetValue(ScaleProperty, value); }
    public double WidthRequest { get => (double)GetValue(WidthRequestProperty)!; set => SetValue(WidthRequestProperty, value); }
    public double HeightRequest { get => (double)GetValue(HeightRequestProperty)!; set => SetValue(HeightRequestProperty, value); }
    public Style Style { get => (Style)GetValue(StyleProperty)!; set => SetValue(StyleProperty, value); }

    public ResourceDictionary Resources
    {
        get => _Resources ??= new ResourceDictionary();
        set => _Resources = value;
    }

    /// <summary>
    /// Triggers added here are only kept: nothing checks their conditions, whereas MAUI applies
    /// their setters while the conditions hold.
    /// </summary>
    public IList<TriggerBase> Triggers => _Triggers ??= new List<TriggerBase>();

    internal bool HasResources => _Resources is not null;
}

public abstract class View : VisualElement
{
    public static readonly BindableProperty MarginProperty = BindableProperty.Of<View>(nameof(Margin), typeof(Thickness));
    public static readonly BindableProperty HorizontalOptionsProperty = BindableProperty.Of<View>(nameof(HorizontalOptions), typeof(LayoutOptions), LayoutOptions.Fill);
    public static readonly BindableProperty VerticalOptionsProperty = BindableProperty.Of<View>(nameof(VerticalOptions), typeof(LayoutOptions), LayoutOptions.Fill);

    protected View() => GestureRecognizers = new ElementCollection<IGestureRecognizer>(this);

    public Thickness Margin { get => (Thickness)GetValue(MarginProperty)!; set => SetValue(MarginProperty, value); }
    public LayoutOptions HorizontalOptions { get => (LayoutOptions)GetValue(HorizontalOptionsProperty)!; set => SetValue(HorizontalOptionsProperty, value); }
    public LayoutOptions VerticalOptions { get => (LayoutOptions)GetValue(VerticalOptionsProperty)!; set => SetValue(VerticalOptionsProperty, value); }
    public IList<IGestureRecognizer> GestureRecognizers { get; }
}

public static class ViewExtensions
{
    // Nothing is drawn here: the animation ends at once at its final scale.
    public static Task<bool> ScaleTo(this VisualElement view, double scale, uint length = 250)
    {
        view.Scale = scale;
        return Task.FromResult(true);
    }
}
