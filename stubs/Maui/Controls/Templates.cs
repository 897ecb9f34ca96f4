// Stands in for MAUI's templates, styles, triggers, resources and Command (Microsoft.Maui.Controls is not served here):
// templates create their content (pages through the app's services), the rest is kept as the app's code builds it.
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;

namespace Microsoft.Maui.Controls;

public class DataTemplate
{
    readonly Func<object?>? _LoadTemplate;

    public DataTemplate()
    {
    }

    public DataTemplate(Func<object> loadTemplate) => _LoadTemplate = loadTemplate ?? throw new ArgumentNullException(nameof(loadTemplate));

    public DataTemplate(Type type)
    {
        ArgumentNullException.ThrowIfNull(type);
        _LoadTemplate = () => Create(type);
    }

    /// <summary>
    /// A template made with no loader gives null here, unlike MAUI, which throws
    /// InvalidOperationException.
    /// </summary>
    public object? CreateContent() => _LoadTemplate?.Invoke();

    // Pages and views come from the app's services where it registers them, as MAUI resolves them.
    internal static object Create(Type type)
        => Maui.Hosting.MauiApp.Current?.Services is { } services
            ? ActivatorUtilities.GetServiceOrCreateInstance(services, type)
            : Activator.CreateInstance(type)!;
}

public abstract class DataTemplateSelector : DataTemplate
{
    public DataTemplate SelectTemplate(object item, BindableObject container)
    {
        var template = OnSelectTemplate(item, container);
        // When OnSelectTemplate returns another selector, that selector is asked in turn here,
        // unlike MAUI, which throws NotSupportedException.
        return template is DataTemplateSelector selector ? selector.SelectTemplate(item, container) : template;
    }

    protected abstract DataTemplate OnSelectTemplate(object item, BindableObject container);
}

/// <summary>
/// A plain dictionary here, with no merged dictionaries to search, unlike MAUI's
/// ResourceDictionary.
/// </summary>
public sealed class ResourceDictionary : Dictionary<string, object>
{
}

public sealed class Setter
{
    public BindableProperty? Property { get; set; }
    public object? Value { get; set; }
}

public sealed class Style
{
    public Style(Type targetType) => TargetType = targetType ?? throw new ArgumentNullException(nameof(targetType));

    public Type TargetType { get; }
    public Style? BasedOn { get; set; }
    public IList<Setter> Setters { get; } = new List<Setter>();
}

public abstract class TriggerBase
{
    protected TriggerBase(Type targetType) => TargetType = targetType ?? throw new ArgumentNullException(nameof(targetType));

    public Type TargetType { get; }
    public IList<Setter> Setters { get; } = new List<Setter>();
}

public sealed class DataTrigger : TriggerBase
{
    public DataTrigger(Type targetType)
        : base(targetType)
    {
    }

    public BindingBase? Binding { get; set; }
    public object? Value { get; set; }
}

public class Command : ICommand
{
    readonly Action<object?> _Execute;
    readonly Func<object?, bool>? _CanExecute;

    public Command(Action<object?> execute, Func<object?, bool>? canExecute = null)
    {
        _Execute = execute ?? throw new ArgumentNullException(nameof(execute));
        _CanExecute = canExecute;
    }

    public Command(Action execute, Func<bool>? canExecute = null)
        : this(_ => execute(), canExecute is null ? null : _ => canExecute())
    {
        ArgumentNullException.ThrowIfNull(execute);
    }

    public event EventHandler? CanExecuteChanged;

    public bool CanExecute(object? parameter) => _CanExecute?.Invoke(parameter) ?? true;

    public void Execute(object? parameter) => _Execute(parameter);

    public void ChangeCanExecute() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
}
