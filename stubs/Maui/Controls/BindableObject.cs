// Stands in for MAUI's BindableObject/BindableProperty (Microsoft.Maui.Controls is not served here): values are kept per
// object, propertyChanged callbacks run, PropertyChanged is raised and bindings follow the BindingContext.
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Dispatching;

namespace Microsoft.Maui.Controls;

public enum BindingMode { Default, TwoWay, OneWay, OneWayToSource, OneTime }

public sealed class BindableProperty
{
    public delegate bool ValidateValueDelegate(BindableObject bindable, object value);
    public delegate void BindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue);
    public delegate void BindingPropertyChangingDelegate(BindableObject bindable, object oldValue, object newValue);
    public delegate object CoerceValueDelegate(BindableObject bindable, object value);
    public delegate object CreateDefaultValueDelegate(BindableObject bindable);

    BindableProperty(string propertyName, Type returnType, Type declaringType, object? defaultValue, BindingMode defaultBindingMode,
        ValidateValueDelegate? validateValue, BindingPropertyChangedDelegate? propertyChanged, BindingPropertyChangingDelegate? propertyChanging,
        CoerceValueDelegate? coerceValue, CreateDefaultValueDelegate? defaultValueCreator)
    {
        PropertyName = propertyName ?? throw new ArgumentNullException(nameof(propertyName));
        ReturnType = returnType ?? throw new ArgumentNullException(nameof(returnType));
        DeclaringType = declaringType;
        DefaultValue = defaultValue ?? (returnType.IsValueType && Nullable.GetUnderlyingType(returnType) is null ? Activator.CreateInstance(returnType) : null);
        DefaultBindingMode = defaultBindingMode == BindingMode.Default ? BindingMode.OneWay : defaultBindingMode;
        ValidateValue = validateValue;
        PropertyChanged = propertyChanged;
        PropertyChanging = propertyChanging;
        CoerceValue = coerceValue;
        DefaultValueCreator = defaultValueCreator;
    }

    public string PropertyName { get; }
    public Type ReturnType { get; }
    public Type DeclaringType { get; }
    public object? DefaultValue { get; }
    public BindingMode DefaultBindingMode { get; }
    internal ValidateValueDelegate? ValidateValue { get; }
    internal BindingPropertyChangedDelegate? PropertyChanged { get; }
    internal BindingPropertyChangingDelegate? PropertyChanging { get; }
    internal CoerceValueDelegate? CoerceValue { get; }
    internal CreateDefaultValueDelegate? DefaultValueCreator { get; }

    public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object? defaultValue = null,
        BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate? validateValue = null,
        BindingPropertyChangedDelegate? propertyChanged = null, BindingPropertyChangingDelegate? propertyChanging = null,
        CoerceValueDelegate? coerceValue = null, CreateDefaultValueDelegate? defaultValueCreator = null)
        => new(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue, propertyChanged, propertyChanging, coerceValue, defaultValueCreator);

    public static BindableProperty CreateAttached(string propertyName, Type returnType, Type declaringType, object? defaultValue,
        BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate? validateValue = null,
        BindingPropertyChangedDelegate? propertyChanged = null, BindingPropertyChangingDelegate? propertyChanging = null,
        CoerceValueDelegate? coerceValue = null, CreateDefaultValueDelegate? defaultValueCreator = null)
        => new(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue, propertyChanged, propertyChanging, coerceValue, defaultValueCreator);

    internal object? Convert(object? value)
    {
        if (value is null)
        {
            // Here, null on a non-nullable value type becomes that type's default, whereas MAUI
            // refuses the assignment.
            return ReturnType.IsValueType && Nullable.GetUnderlyingType(ReturnType) is null ? Activator.CreateInstance(ReturnType) : null;
        }

        if (ReturnType.IsInstanceOfType(value))
        {
            return value;
        }

        var target = Nullable.GetUnderlyingType(ReturnType) ?? ReturnType;
        if (target.IsInstanceOfType(value))
        {
            return value;
        }

        if (target.IsEnum && value is string text)
        {
            return Enum.Parse(target, text, true);
        }

        // Here, any IConvertible pair converts, such as the text "12" to an int. MAUI's SetValue
        // converts only along fixed widening numeric casts, known type converters and implicit
        // operators.
        if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
        {
            return System.Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
        }

        if (target == typeof(ImageSource) && value is string file)
        {
            return ImageSource.FromFile(file);
        }

        // In this stub, a value that can't be converted throws. MAUI's SetValue instead logs a
        // warning and leaves the property unchanged.
        throw new ArgumentException($"Value of type {value.GetType().Name} can't be set on {PropertyName} of type {ReturnType.Name}.");
    }

    // A property of the declaring type, plainly stored: the stand-in's controls use it for their own members.
    internal static BindableProperty Of<TDeclaring>(string propertyName, Type returnType, object? defaultValue = null,
        BindingPropertyChangedDelegate? propertyChanged = null)
        => Create(propertyName, returnType, typeof(TDeclaring), defaultValue, propertyChanged: propertyChanged);
}

public abstract class BindableObject : INotifyPropertyChanged
{
    public static readonly BindableProperty BindingContextProperty = BindableProperty.Create(nameof(BindingContext), typeof(object), typeof(BindableObject),
        propertyChanged: (bindable, oldValue, newValue) => bindable.OnBindingContextChanged());

    readonly Dictionary<BindableProperty, object?> _Values = new();
    readonly Dictionary<BindableProperty, BindingExpression> _Bindings = new();
    bool _BindingContextSetExplicitly;

    public event PropertyChangedEventHandler? PropertyChanged;
    public event EventHandler? BindingContextChanged;

    /// <summary>
    /// Every object here shares one dispatcher instance, whereas MAUI takes the dispatcher of the
    /// thread that created the object.
    /// </summary>
    public IDispatcher Dispatcher => InlineDispatcher.Instance;

    public object? BindingContext
    {
        get => GetValue(BindingContextProperty);
        set
        {
            _BindingContextSetExplicitly = true;
            SetValue(BindingContextProperty, value);
        }
    }

    public object? GetValue(BindableProperty property)
    {
        ArgumentNullException.ThrowIfNull(property);
        if (_Values.TryGetValue(property, out var value))
        {
            return value;
        }

        if (property.DefaultValueCreator is { } creator)
        {
            return _Values[property] = creator(this);
        }

        return property.DefaultValue;
    }

    public void SetValue(BindableProperty property, object? value) => SetValueCore(property, value, false);

    internal void SetValueCore(BindableProperty property, object? value, bool fromBinding)
    {
        ArgumentNullException.ThrowIfNull(property);
        value = property.Convert(value);
        if (property.CoerceValue is { } coerce)
        {
            value = coerce(this, value!);
        }

        if (property.ValidateValue is { } validate && !validate(this, value!))
        {
            throw new ArgumentException($"Value is an invalid value for {property.PropertyName}", nameof(value));
        }

        var oldValue = GetValue(property);
        var changed = !Equals(oldValue, value);
        if (changed)
        {
            // Only the property's own changing callback runs, while MAUI's BindableObject also
            // raises a PropertyChanging event, which this stub lacks.
            property.PropertyChanging?.Invoke(this, oldValue!, value!);
        }

        _Values[property] = value;
        if (!changed)
        {
            return;
        }

        OnPropertyChanged(property.PropertyName);
        property.PropertyChanged?.Invoke(this, oldValue!, value!);
        if (!fromBinding && _Bindings.TryGetValue(property, out var binding))
        {
            binding.WriteBack(value);
        }
    }

    public void SetBinding(BindableProperty targetProperty, BindingBase binding)
    {
        ArgumentNullException.ThrowIfNull(targetProperty);
        ArgumentNullException.ThrowIfNull(binding);
        RemoveBinding(targetProperty);
        // Only Binding is handled, so a TypedBinding or MultiBinding, which MAUI accepts, fails
        // this cast.
        var expression = new BindingExpression(this, targetProperty, (Binding)binding);
        _Bindings[targetProperty] = expression;
        expression.Apply();
    }

    public void RemoveBinding(BindableProperty property)
    {
        if (_Bindings.Remove(property, out var expression))
        {
            expression.Detach();
        }
    }

    public static void SetInheritedBindingContext(BindableObject bindable, object? value)
    {
        if (!bindable._BindingContextSetExplicitly)
        {
            bindable.SetValue(BindingContextProperty, value);
        }
    }

    protected virtual void OnBindingContextChanged()
    {
        foreach (var binding in _Bindings.Values.ToList())
        {
            binding.Apply();
        }

        BindingContextChanged?.Invoke(this, EventArgs.Empty);
    }

    protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}
