// Stands in for MAUI's Shell (Microsoft.Maui.Controls is not served here): shell items and their contents, registered
// routes, GoToAsync with its route forms ("//root", "..", "name", "../name", "name?key=value") and query parameters
// (IQueryAttributable, [QueryProperty]), a navigation stack, and appearing/disappearing of the pages it shows.
// Pages come from the app's services.
using System.Collections;
using System.Reflection;

namespace Microsoft.Maui.Controls;

public interface IQueryAttributable
{
    void ApplyQueryAttributes(IDictionary<string, object> query);
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class QueryPropertyAttribute : Attribute
{
    public QueryPropertyAttribute(string name, string queryId)
    {
        Name = name;
        QueryId = queryId;
    }

    public string Name { get; }
    public string QueryId { get; }
}

public static class Routing
{
    static readonly Dictionary<string, Type> _Routes = new(StringComparer.Ordinal);

    public static void RegisterRoute(string route, Type type)
    {
        ArgumentException.ThrowIfNullOrEmpty(route);
        ArgumentNullException.ThrowIfNull(type);
        lock (_Routes)
        {
            _Routes[route] = type;
        }
    }

    internal static Page? CreatePage(string route)
    {
        Type? type;
        lock (_Routes)
        {
            _Routes.TryGetValue(route, out type);
        }

        return type is null ? null : (Page)DataTemplate.Create(type);
    }
}

public sealed class ShellNavigationState
{
    public ShellNavigationState(string location)
        : this(new Uri(location, UriKind.RelativeOrAbsolute))
    {
    }

    public ShellNavigationState(Uri location) => Location = location ?? throw new ArgumentNullException(nameof(location));

    public Uri Location { get; }

    public static implicit operator ShellNavigationState(string location) => new(location);

    public static implicit operator ShellNavigationState(Uri location) => new(location);

    public override string ToString() => Location.OriginalString;
}

public abstract class BaseShellItem : Element
{
    public static readonly BindableProperty TitleProperty = BindableProperty.Of<BaseShellItem>(nameof(Title), typeof(string));
    public static readonly BindableProperty IsVisibleProperty = BindableProperty.Of<BaseShellItem>(nameof(IsVisible), typeof(bool), true);

    public string Title { get => (string)GetValue(TitleProperty)!; set => SetValue(TitleProperty, value); }
    public bool IsVisible { get => (bool)GetValue(IsVisibleProperty)!; set => SetValue(IsVisibleProperty, value); }
    public string Route { get; set; } = string.Empty;
}

public class ShellContent : BaseShellItem
{
    Page? _Page;

    public DataTemplate? ContentTemplate { get; set; }
    public object? Content { get; set; }

    // Its page: Content, ContentTemplate, else the page registered for its route; none (an empty content) without them.
    internal Page? GetOrCreatePage()
    {
        if (_Page is null)
        {
            _Page = Content as Page ?? ContentTemplate?.CreateContent() as Page ?? Routing.CreatePage(Route);
            if (_Page is null)
            {
                return null;
            }

            _Page.Route = Route;
            AddLogicalChild(_Page);
        }

        return _Page;
    }
}

public class ShellSection : BaseShellItem
{
    public ShellSection() => Items = new ElementCollection<ShellContent>(this);

    public IList<ShellContent> Items { get; }

    public static implicit operator ShellSection(ShellContent content) => new() { Route = content.Route, Items = { content } };
}

public class ShellItem : BaseShellItem
{
    public ShellItem() => Items = new ElementCollection<ShellSection>(this);

    public IList<ShellSection> Items { get; }

    public static implicit operator ShellItem(ShellSection section) => new() { Route = section.Route, Items = { section } };

    public static implicit operator ShellItem(ShellContent content) => (ShellSection)content;
}

public class FlyoutItem : ShellItem
{
}

public class Shell : Page
{
    readonly ShellNavigation _Navigation;
    bool _HasAppeared;

    public Shell()
    {
        Items = new ElementCollection<ShellItem>(this);
        _Navigation = new ShellNavigation(this, null);
    }

    public static Shell? Current => Application.Current?.MainPage as Shell;

    public IList<ShellItem> Items { get; }

    public ShellContent? CurrentContent { get; private set; }

    public Page? CurrentPage => _Navigation.Top;

    public override INavigation Navigation => _Navigation;

    /// <summary>
    /// Here the location holds only the current content's route and the routes of pages pushed
    /// above it, as in "//cats/details". MAUI's location also carries the shell item's and
    /// section's routes, as in "//animals/domestic/cats/details".
    /// </summary>
    public ShellNavigationState CurrentState
        => new("//" + string.Join("/", new[] { CurrentContent?.Route }.Concat(_Navigation.NavigationStack.Skip(1).Select(p => p.Route))
            .Where(r => !string.IsNullOrEmpty(r))));

    // The flyout's groups: one for each visible shell item, holding its contents.
    public IEnumerable<IEnumerable> FlyoutItems
        => Items.Where(i => i.IsVisible).Select(i => i.Items.Where(s => s.IsVisible).SelectMany(s => s.Items).ToList()).ToList();

    public Task GoToAsync(ShellNavigationState state) => GoToAsync(state, true, null);

    public Task GoToAsync(ShellNavigationState state, bool animate) => GoToAsync(state, animate, null);

    public Task GoToAsync(ShellNavigationState state, IDictionary<string, object> parameters) => GoToAsync(state, true, parameters);

    /// <summary>
    /// The animate argument is ignored here, and the stack changes before the call returns, so the
    /// task is already complete. In MAUI the change can be animated, and the task completes when
    /// navigation ends.
    /// </summary>
    public Task GoToAsync(ShellNavigationState state, bool animate, IDictionary<string, object>? parameters)
    {
        ArgumentNullException.ThrowIfNull(state);
        var location = state.Location.OriginalString;
        var query = new Dictionary<string, object>(parameters ?? new Dictionary<string, object>());
        var questionMark = location.IndexOf('?');
        if (questionMark >= 0)
        {
            foreach (var pair in location[(questionMark + 1)..].Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = pair.Split('=', 2);
                query[Uri.UnescapeDataString(parts[0])] = parts.Length > 1 ? Uri.UnescapeDataString(parts[1]) : string.Empty;
            }

            location = location[..questionMark];
        }

        var before = CurrentPage;
        var segments = location.Split('/');
        var index = 0;
        if (location.StartsWith("//", StringComparison.Ordinal))
        {
            SwitchTo(FindContent(segments[2]) ?? throw new ArgumentException($"unable to figure out route for: {state}", nameof(state)));
            index = 3;
        }

        for (; index < segments.Length; index++)
        {
            var segment = segments[index];
            if (segment.Length == 0 || segment == ".")
            {
                continue;
            }

            if (segment == "..")
            {
                _Navigation.Pop();
            }
            else if (Routing.CreatePage(segment) is { } page)
            {
                page.Route = segment;
                _Navigation.Push(page);
            }
            else
            {
                SwitchTo(FindContent(segment) ?? throw new ArgumentException($"unable to figure out route for: {state}", nameof(state)));
            }
        }

        var after = CurrentPage;
        if (after is not null && query.Count > 0)
        {
            ApplyQuery(after, query);
        }

        if (after != before && _HasAppeared)
        {
            before?.SendDisappearing();
            after?.SendAppearing();
        }

        return Task.CompletedTask;
    }

    public override void SendAppearing()
    {
        _HasAppeared = true;
        if (CurrentContent is null && Items.Where(i => i.IsVisible).SelectMany(i => i.Items.Where(s => s.IsVisible)).SelectMany(s => s.Items).FirstOrDefault(c => c.IsVisible) is { } first)
        {
            SwitchTo(first);
        }

        base.SendAppearing();
        CurrentPage?.SendAppearing();
    }

    public override void SendDisappearing()
    {
        CurrentPage?.SendDisappearing();
        base.SendDisappearing();
        _HasAppeared = false;
    }

    protected override bool OnBackButtonPressed()
    {
        if (CurrentPage is { } page && page != _Navigation.Root && !page.SendBackButtonPressed())
        {
            GoToAsync("..");
        }

        return true;
    }

    ShellContent? FindContent(string route)
        => Items.SelectMany(i => i.Items.SelectMany(s => s.Items.Select(c => (i, s, c))))
            .FirstOrDefault(t => t.c.Route == route || t.s.Route == route || t.i.Route == route).c;

    void SwitchTo(ShellContent content)
    {
        CurrentContent = content;
        _Navigation.Reset(content.GetOrCreatePage());
    }

    static void ApplyQuery(Page page, IDictionary<string, object> query)
    {
        foreach (var target in new[] { page, page.BindingContext }.Distinct())
        {
            if (target is null)
            {
                continue;
            }

            foreach (var attribute in target.GetType().GetCustomAttributes<QueryPropertyAttribute>())
            {
                if (query.TryGetValue(attribute.QueryId, out var value)
                    && target.GetType().GetProperty(attribute.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance) is { CanWrite: true } property)
                {
                    property.SetValue(target, value is string text && property.PropertyType != typeof(string) && property.PropertyType != typeof(object)
                        ? Convert.ChangeType(text, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType, System.Globalization.CultureInfo.InvariantCulture)
                        : value);
                }
            }

            if (target is IQueryAttributable attributable)
            {
                attributable.ApplyQueryAttributes(query);
            }
        }
    }
}

// The navigation stack: of a shell (root = its current content's page) or of a page outside any shell.
sealed class ShellNavigation : INavigation
{
    readonly Shell? _Shell;
    readonly List<Page> _Stack = new();

    public ShellNavigation(Shell? shell, Page? root)
    {
        _Shell = shell;
        if (root is not null)
        {
            _Stack.Add(root);
        }
    }

    public IReadOnlyList<Page> NavigationStack => _Stack;
    // The app pushes no modal pages.
    public IReadOnlyList<Page> ModalStack => [];
    internal Page? Root => _Stack.FirstOrDefault();
    internal Page? Top => _Stack.LastOrDefault();

    internal void Reset(Page? root)
    {
        foreach (var page in _Stack.Skip(1))
        {
            _Shell?.RemoveLogicalChild(page);
        }

        _Stack.Clear();
        if (root is not null)
        {
            _Stack.Add(root);
        }
    }

    internal void Push(Page page)
    {
        _Stack.Add(page);
        _Shell?.AddLogicalChild(page);
    }

    internal void Pop()
    {
        if (_Stack.Count > 1)
        {
            var page = _Stack[^1];
            _Stack.RemoveAt(_Stack.Count - 1);
            _Shell?.RemoveLogicalChild(page);
        }
    }

    public void RemovePage(Page page)
    {
        if (page != Root && _Stack.Remove(page))
        {
            _Shell?.RemoveLogicalChild(page);
        }
    }
}
