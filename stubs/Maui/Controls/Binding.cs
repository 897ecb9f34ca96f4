// Stands in for MAUI's bindings (Microsoft.Maui.Controls is not served here): a path on the BindingContext (or on a
// given/relative source) is read into the target property, followed through INotifyPropertyChanged and, two-way,
// written back. Nothing is rendered, so this is all a binding does here.
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Microsoft.Maui.Controls;

public interface IValueConverter
{
    object Convert(object value, Type targetType, object parameter, CultureInfo culture);
    object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
}

public abstract class BindingBase
{
    public BindingMode Mode { get; set; }
    public string? StringFormat { get; set; }
}

public sealed class Binding : BindingBase
{
    public Binding()
    {
    }

    public Binding(string path, BindingMode mode = BindingMode.Default, IValueConverter? converter = null, object? converterParameter = null,
        string? stringFormat = null, object? source = null)
    {
        Path = path;
        Mode = mode;
        Converter = converter;
        ConverterParameter = converterParameter;
        StringFormat = stringFormat;
        Source = source;
    }

    public string Path { get; set; } = ".";
    public IValueConverter? Converter { get; set; }
    public object? ConverterParameter { get; set; }
    public object? Source { get; set; }
}

public enum RelativeBindingSourceMode { TemplatedParent, Self, FindAncestor, FindAncestorBindingContext }

public sealed class RelativeBindingSource
{
    public RelativeBindingSource(RelativeBindingSourceMode mode, Type? ancestorType = null, int ancestorLevel = 1)
    {
        Mode = mode;
        AncestorType = ancestorType;
        AncestorLevel = ancestorLevel;
    }

    public RelativeBindingSourceMode Mode { get; }
    public Type? AncestorType { get; }
    public int AncestorLevel { get; }
}

public static class BindableObjectExtensions
{
    public static void SetBinding(this BindableObject self, BindableProperty targetProperty, string path, BindingMode mode = BindingMode.Default,
        IValueConverter? converter = null, string? stringFormat = null)
        => self.SetBinding(targetProperty, new Binding(path, mode, converter, stringFormat: stringFormat));

    // A compiled binding given as a getter: read on the BindingContext, again when it or one of its properties changes.
    public static void SetBinding<TSource, TProperty>(this BindableObject self, BindableProperty targetProperty, Func<TSource, TProperty> getter)
    {
        INotifyPropertyChanged? observed = null;
        void Update(object? sender, EventArgs e)
            => self.SetValue(targetProperty, self.BindingContext is TSource source ? getter(source) : self.BindingContext is null ? getter(default!) : null);
        void Attach(object? sender, EventArgs e)
        {
            if (observed is not null)
            {
                observed.PropertyChanged -= Update;
            }

            observed = self.BindingContext as INotifyPropertyChanged;
            if (observed is not null)
            {
                observed.PropertyChanged += Update;
            }

            Update(sender, e);
        }

        self.BindingContextChanged += Attach;
        Attach(null, EventArgs.Empty);
    }
}

sealed class BindingExpression
{
    readonly BindableObject _Target;
    readonly BindableProperty _Property;
    readonly Binding _Binding;
    readonly List<INotifyPropertyChanged> _Observed = new();
    object? _LeafOwner;
    PropertyInfo? _LeafProperty;

    public BindingExpression(BindableObject target, BindableProperty property, Binding binding)
    {
        _Target = target;
        _Property = property;
        _Binding = binding;
    }

    BindingMode Mode => _Binding.Mode == BindingMode.Default ? _Property.DefaultBindingMode : _Binding.Mode;

    public void Apply()
    {
        Detach();
        var current = ResolveSource();
        var parts = _Binding.Path.Split('.', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        _LeafOwner = null;
        _LeafProperty = null;
        foreach (var part in parts)
        {
            if (current is null)
            {
                return;
            }

            if (Mode != BindingMode.OneTime && current is INotifyPropertyChanged observable)
            {
                observable.PropertyChanged += OnSourceChanged;
                _Observed.Add(observable);
            }

            // Each path part is looked up only as a public instance property by its name, so an
            // indexer part such as Items[0], which MAUI's paths accept, finds no property and the
            // binding stops here with the target left as it was.
            var property = current.GetType().GetProperty(part, BindingFlags.Public | BindingFlags.Instance);
            if (property is null)
            {
                return;
            }

            _LeafOwner = current;
            _LeafProperty = property;
            current = property.GetValue(current);
        }

        if (Mode == BindingMode.OneWayToSource)
        {
            WriteBack(_Target.GetValue(_Property));
            return;
        }

        var value = _Binding.Converter is { } converter
            ? converter.Convert(current!, _Property.ReturnType, _Binding.ConverterParameter!, CultureInfo.CurrentUICulture)
            : current;
        if (_Binding.StringFormat is { } format)
        {
            value = string.Format(CultureInfo.CurrentUICulture, format, value);
        }

        try
        {
            _Target.SetValueCore(_Property, value, true);
        }
        catch (Exception exception) when (exception is ArgumentException or InvalidCastException or FormatException)
        {
            // A value the target can't take leaves the target as it is, as a failed binding does in MAUI.
        }
    }

    public void WriteBack(object? value)
    {
        if (Mode is not (BindingMode.TwoWay or BindingMode.OneWayToSource) || _LeafOwner is null || _LeafProperty is not { CanWrite: true })
        {
            return;
        }

        if (_Binding.Converter is { } converter)
        {
            value = converter.ConvertBack(value!, _LeafProperty.PropertyType, _Binding.ConverterParameter!, CultureInfo.CurrentUICulture);
        }

        _LeafProperty.SetValue(_LeafOwner, value);
    }

    public void Detach()
    {
        foreach (var observable in _Observed)
        {
            observable.PropertyChanged -= OnSourceChanged;
        }

        _Observed.Clear();
    }

    object? ResolveSource()
    {
        switch (_Binding.Source)
        {
            case null:
                return _Target.BindingContext;
            case RelativeBindingSource { Mode: RelativeBindingSourceMode.Self }:
                return _Target;
            // TemplatedParent falls to this walk too: with no AncestorType and level 1 it gives
            // the nearest parent, where MAUI gives the control whose ControlTemplate holds the
            // target.
            case RelativeBindingSource relative:
                var level = 0;
                for (var element = (_Target as Element)?.Parent; element is not null; element = element.Parent)
                {
                    var candidate = relative.Mode == RelativeBindingSourceMode.FindAncestorBindingContext ? element.BindingContext : element;
                    if (candidate is not null && (relative.AncestorType is null || relative.AncestorType.IsInstanceOfType(candidate)) && ++level == relative.AncestorLevel)
                    {
                        return candidate;
                    }
                }

                return null;
            default:
                return _Binding.Source;
        }
    }

    // Like MAUI's, read again only when a property on the path (or every property) changed.
    void OnSourceChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (string.IsNullOrEmpty(e.PropertyName) || _Binding.Path.Split('.', StringSplitOptions.TrimEntries).Contains(e.PropertyName))
        {
            Apply();
        }
    }
}
