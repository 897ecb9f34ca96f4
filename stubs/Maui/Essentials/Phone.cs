// Stand-in only (no MAUI counterpart): the phone's part that a person or the OS plays on a device. The host (or a test)
// answers the app's alerts here and sees what the app asked the phone to open, dial or text.
namespace Microsoft.Maui.StandIn;

public enum PhoneDialogKind { Alert, ActionSheet, Prompt }

public sealed record PhoneDialog(PhoneDialogKind Kind, string? Title, string? Message, string? Cancel, string? Destruction, IReadOnlyList<string> Buttons);

public static class Phone
{
    static readonly List<string> _Opened = new();

    // The folder where the phone keeps the app's preferences and secure storage between starts; set before the app
    // starts. Null (as in tests) keeps them in memory only.
    public static string? Folder { get; set; }

    // Gives the button pressed (or, for a prompt, the text typed); null or no hook = cancel.
    public static Func<PhoneDialog, string?>? Answer { get; set; }

    public static event Action<PhoneDialog>? DialogShown;

    public static event Action<string>? OpenRequested;

    public static IReadOnlyList<string> Opened
    {
        get
        {
            lock (_Opened)
            {
                return _Opened.ToList();
            }
        }
    }

    internal static Task<string?> Ask(PhoneDialogKind kind, string? title, string? message, string? cancel, string? destruction, params string[] buttons)
    {
        var dialog = new PhoneDialog(kind, title, message, cancel, destruction, buttons);
        DialogShown?.Invoke(dialog);
        var answer = Answer?.Invoke(dialog);
        return Task.FromResult(kind == PhoneDialogKind.Prompt && answer == cancel ? null : answer ?? (kind == PhoneDialogKind.Prompt ? null : cancel));
    }

    internal static Task<bool> Open(Uri uri)
    {
        ArgumentNullException.ThrowIfNull(uri);
        lock (_Opened)
        {
            _Opened.Add(uri.ToString());
        }

        OpenRequested?.Invoke(uri.ToString());
        return Task.FromResult(true);
    }
}
