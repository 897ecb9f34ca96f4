/*
 * Works a page by reflection over its BindingContext. Show prints the page title, the shell's menu
 * entries and each readable public property, expanding lists item by item with their indexes. Set
 * turns text into a property value, and Do finds a command and runs it. Properties and Read
 * underlie every listing and lookup, and when a step gives a number, Set and Do treat it as an
 * index into the same lists that Show numbers.
 */
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows.Input;
using Microsoft.Maui.Controls;

namespace LanreRix.Host;

// What the user sees of a page and does on it, through its BindingContext as its controls would.
static class Screen
{
    public static void Show(Page? page, Shell? shell)
    {
        if (page is null)
        {
            Console.WriteLine("page: none");
            return;
        }

        Console.WriteLine($"page: {page.GetType().Name} \"{page.Title}\"");
        if (shell is not null)
        {
            // The shell's menu: its entries, each with its route and whether the user sees it.
            foreach (var item in shell.Items)
            {
                Console.WriteLine($"  entry {item.Route} \"{item.Title}\": {(item.IsVisible ? "visible" : "hidden")}");
            }
        }

        if (page.BindingContext is not { } context)
        {
            return;
        }

        Console.WriteLine($"  ({context.GetType().Name})");
        foreach (var property in Properties(context))
        {
            var value = Read(property, context);
            // A string is IEnumerable of char, so it is excluded here and printed whole as one
            // quoted value.
            if (value is IEnumerable list and not string)
            {
                // The list is materialised once, so the count and the [i] lines agree, and these
                // are the indexes that set and do accept.
                var items = list.Cast<object?>().ToList();
                Console.WriteLine($"  {property.Name}: {items.Count} items");
                for (var i = 0; i < items.Count; i++)
                {
                    Console.WriteLine($"    [{i}] {Describe(items[i])}");
                }
            }
            else
            {
                Console.WriteLine($"  {property.Name}: {Text(value)}");
            }
        }
    }

    /// <summary>
    /// The text becomes a value in this order: the text null gives no value, an object-typed
    /// property takes the raw text, a type with a string converter parses it invariantly (1.5 is a
    /// double in any locale), and any other type reads it as an index for Pick.
    /// </summary>
    public static Task Set(object? context, string name, string text)
    {
        var property = Find(context, name);
        // A private setter still leaves CanWrite true, so the setter's visibility is checked as
        // well.
        if (!property.CanWrite || property.SetMethod?.IsPublic != true)
        {
            throw new InvalidOperationException($"{name} can't be set");
        }

        var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
        var value = text == "null" ? null
            : type == typeof(object) ? text
            : TypeDescriptor.GetConverter(type).CanConvertFrom(typeof(string))
                ? TypeDescriptor.GetConverter(type).ConvertFromString(null, CultureInfo.InvariantCulture, text)
                : Pick(context!, name, type, int.Parse(text));
        property.SetValue(context, value);
        return Task.CompletedTask;
    }

    // A selection: the item the index picks from its own list (SelectedProject: Projects, SelectedShiftCategory:
    // ShiftCategories), else from the page's list of such items, as a selection list sets it.
    static object Pick(object context, string name, Type type, int index)
    {
        var lists = Properties(context).Select(p => (p.Name, Value: Read(p, context))).Where(p => p.Value is IEnumerable and not string)
            .Select(p => (p.Name, Items: ((IEnumerable)p.Value!).Cast<object?>().ToList())).ToList();
        // Removing Selected and any trailing y's gives the prefix of the item's own list:
        // SelectedShiftCategory becomes ShiftCategor, which starts ShiftCategories.
        var own = lists.Where(l => l.Name.StartsWith(name.Replace("Selected", string.Empty).TrimEnd('y'), StringComparison.Ordinal)).ToList();
        // When some list matches by name, only those lists are searched, so an own list that is
        // too short throws instead of falling back to the others.
        return (own.Count > 0 ? own : lists).Select(l => l.Items).FirstOrDefault(l => index < l.Count && type.IsInstanceOfType(l[index]))?[index]
            ?? throw new ArgumentException($"no item {index}");
    }

    // Runs a command of the page's BindingContext (an index picks the parameter from the list beside it), or the
    // command of the list item that the index picks.
    public static Task Do(object? context, string name, string? argument)
    {
        // Text that isn't a number stays the parameter as given, and with no argument the
        // parameter is null.
        var index = int.TryParse(argument, out var number) ? number : (int?)null;
        var lists = Properties(context!).Select(p => Read(p, context!)).OfType<IEnumerable>().Where(l => l is not string)
            .Select(l => l.Cast<object?>().ToList()).ToList();
        if (context?.GetType().GetProperty(name) is { } property && Read(property, context) is ICommand command)
        {
            object? parameter = argument;
            if (index is { } i)
            {
                // A generic command's first type argument filters the lists. With index 2 and
                // lists of 1 and 5 fitting items, the second list gives the parameter, while a
                // non-generic command takes the first list that is long enough.
                var parameterType = command.GetType().IsGenericType ? command.GetType().GetGenericArguments()[0] : null;
                parameter = lists.FirstOrDefault(l => i < l.Count && (parameterType is null || parameterType.IsInstanceOfType(l[i])))
                    is { } list ? list[i] : throw new ArgumentException($"no item {i}");
            }

            return Execute(command, parameter);
        }

        // Otherwise the index picks a list item that has a property of this name, and that item's
        // command runs with no parameter.
        if (index is { } itemIndex
            && lists.FirstOrDefault(l => itemIndex < l.Count && l[itemIndex]?.GetType().GetProperty(name) is not null) is { } items
            && Read(items[itemIndex]!.GetType().GetProperty(name)!, items[itemIndex]!) is ICommand itemCommand)
        {
            return Execute(itemCommand, null);
        }

        throw new ArgumentException($"no command {name}");
    }

    /// <summary>
    /// A disabled command is reported, not thrown. The returned task is already complete, so any
    /// work the command starts is waited for by MainLoop.Run, not by this task.
    /// </summary>
    static Task Execute(ICommand command, object? parameter)
    {
        if (!command.CanExecute(parameter))
        {
            Console.WriteLine("disabled: the command can't run now (its button is off)");
            return Task.CompletedTask;
        }

        command.Execute(parameter);
        return Task.CompletedTask;
    }

    static PropertyInfo Find(object? context, string name)
        => context?.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance)
            ?? throw new ArgumentException($"no property {name}");

    /// <summary>
    /// Write-only properties and indexers are skipped, because GetValue can't read an indexer
    /// without arguments.
    /// </summary>
    static IEnumerable<PropertyInfo> Properties(object context)
        => context.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0);

    /// <summary>
    /// A throwing getter surfaces as TargetInvocationException, and the inner exception's type name
    /// comes back as text, such as &lt;NullReferenceException&gt;, so a listing carries on.
    /// </summary>
    static object? Read(PropertyInfo property, object owner)
    {
        try
        {
            return property.GetValue(owner);
        }
        catch (TargetInvocationException exception)
        {
            return $"<{exception.InnerException?.GetType().Name}>";
        }
    }

    /// <summary>
    /// Items that aren't simple values print as Name=value pairs, leaving out commands and nested
    /// lists but keeping strings.
    /// </summary>
    static string Describe(object? item)
        => item is null or string || item.GetType().IsPrimitive || item.GetType().IsEnum || item is DateTime or decimal
            ? Text(item)
            : string.Join(", ", Properties(item).Select(p => (p.Name, Value: Read(p, item)))
                .Where(p => p.Value is not ICommand && p.Value is not IEnumerable || p.Value is string)
                .Select(p => $"{p.Name}={Text(p.Value)}"));

    /// <summary>
    /// Quotes tell the text "null" apart from a null value, and Color is matched before
    /// IFormattable, so it prints as ARGB hex.
    /// </summary>
    static string Text(object? value) => value switch
    {
        null => "null",
        string text => $"\"{text}\"",
        ICommand => "command",
        Microsoft.Maui.Graphics.Color color => color.ToArgbHex(),
        IFormattable formattable => formattable.ToString(null, CultureInfo.InvariantCulture),
        _ => value.ToString() ?? string.Empty
    };
}
