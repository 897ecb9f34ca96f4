// Stands in for MAUI's pages (Microsoft.Maui.Controls is not served here): title, appearing/disappearing, back button,
// navigation, and alerts that the host answers (Microsoft.Maui.StandIn.Phone) instead of a person on a screen.
using Microsoft.Maui.StandIn;

namespace Microsoft.Maui.Controls;

public interface INavigation
{
    IReadOnlyList<Page> NavigationStack { get; }
    IReadOnlyList<Page> ModalStack { get; }
    void RemovePage(Page page);
}

public class Page : VisualElement
{
    public static readonly BindableProperty TitleProperty = BindableProperty.Of<Page>(nameof(Title), typeof(string));

    public string Title { get => (string)GetValue(TitleProperty)!; set => SetValue(TitleProperty, value); }

    // Inside a shell, the shell's navigation; else a stack of its own with this page at its root.
    public virtual INavigation Navigation
    {
        get
        {
            for (var element = Parent; element is not null; element = element.Parent)
            {
                if (element is Shell shell)
                {
                    return shell.Navigation;
                }
            }

            return _Navigation ??= new ShellNavigation(null, this);
        }
    }

    ShellNavigation? _Navigation;

    internal string? Route { get; set; }

    protected virtual void OnAppearing()
    {
    }

    protected virtual void OnDisappearing()
    {
    }

    protected virtual bool OnBackButtonPressed() => false;

    public bool SendBackButtonPressed() => OnBackButtonPressed();

    public virtual void SendAppearing()
    {
        OnAppearing();
    }

    public virtual void SendDisappearing()
    {
        OnDisappearing();
    }

    public Task DisplayAlert(string title, string message, string cancel)
        => Phone.Ask(PhoneDialogKind.Alert, title, message, cancel, null);

    public async Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        => await Phone.Ask(PhoneDialogKind.Alert, title, message, cancel, null, accept) == accept;

    public Task<string?> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons)
        => Phone.Ask(PhoneDialogKind.ActionSheet, title, null, cancel, destruction, buttons);

    /// <summary>
    /// Placeholder, maxLength, keyboard and initialValue are ignored here, while MAUI shows the
    /// placeholder and initial text, limits the input length and picks the keyboard.
    /// </summary>
    public Task<string?> DisplayPromptAsync(string title, string message, string accept = "OK", string cancel = "Cancel", string? placeholder = null,
        int maxLength = -1, object? keyboard = null, string initialValue = "")
        => Phone.Ask(PhoneDialogKind.Prompt, title, message, cancel, null, accept);
}

public class ContentPage : Page
{
    public static readonly BindableProperty ContentProperty = BindableProperty.Of<ContentPage>(nameof(Content), typeof(View), propertyChanged: Element.OnChildChanged);

    public View Content { get => (View)GetValue(ContentProperty)!; set => SetValue(ContentProperty, value); }
}
