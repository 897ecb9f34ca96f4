// Plays the phone for LanreRix: starts the app as MAUI's platform code does (MauiProgram, the Application from its
// services, its window, OnStart), then reads the user's steps from standard input:
//   go ROUTE | back | show | set NAME VALUE | do NAME [INDEX|TEXT] | answer TEXT | sleep | resume | quit
// It prints the app's alerts and what the app asked the phone to open; `show` prints the current page.
// `--phone DIR` keeps the phone's preferences and secure storage in that folder, for the app's next start;
// `--answer TEXT` (repeated) answers the alerts of the app's start, in turn.
using LanreRix;
using LanreRix.Host;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.StandIn;

var answers = new Queue<string>();
for (var i = 0; i + 1 < args.Length; i += 2)
{
    if (args[i] == "--phone")
    {
        Phone.Folder = args[i + 1];
    }
    else if (args[i] == "--answer")
    {
        answers.Enqueue(args[i + 1]);
    }
}
Phone.Answer = dialog => answers.Count > 0 ? answers.Dequeue() : null;
Phone.DialogShown += dialog => Console.WriteLine(
    $"alert: {dialog.Title}{(dialog.Message is null ? string.Empty : " - " + dialog.Message)} [{string.Join(" | ", dialog.Buttons.Append(dialog.Destruction).Append(dialog.Cancel).OfType<string>())}]");
Phone.OpenRequested += uri => Console.WriteLine($"open: {uri}");

var loop = new MainLoop();
IWindow? window = null;
loop.Run(() =>
{
    var app = MauiProgram.CreateMauiApp();
    window = app.Services.GetRequiredService<IApplication>().CreateWindow(null);
    window.Created();
    return Task.CompletedTask;
});

while (loop.Idle(Task.Run(Console.ReadLine)) is { } line)
{
    var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
    if (words.Length == 0)
    {
        continue;
    }

    var argument = words.Length > 1 ? words[1] : string.Empty;
    var shell = Application.Current?.MainPage as Shell;
    var page = shell?.CurrentPage ?? Application.Current?.MainPage;
    switch (words[0])
    {
        case "go" when shell is not null:
            loop.Run(() => shell.GoToAsync(argument));
            break;
        case "back":
            loop.Run(() => Step(() => Application.Current?.MainPage?.SendBackButtonPressed()));
            break;
        case "show":
            Screen.Show(page, shell);
            break;
        case "set":
            var nameAndValue = argument.Split(' ', 2, StringSplitOptions.TrimEntries);
            loop.Run(() => Screen.Set(page?.BindingContext, nameAndValue[0], nameAndValue.Length > 1 ? nameAndValue[1] : string.Empty));
            break;
        case "do":
            var nameAndParameter = argument.Split(' ', 2, StringSplitOptions.TrimEntries);
            loop.Run(() => Screen.Do(page?.BindingContext, nameAndParameter[0], nameAndParameter.Length > 1 ? nameAndParameter[1] : null));
            break;
        case "answer":
            answers.Enqueue(argument);
            break;
        case "sleep":
            loop.Run(() => Step(() => window?.Stopped()));
            break;
        case "resume":
            loop.Run(() => Step(() => window?.Resumed()));
            break;
        case "quit":
            return;
        default:
            Console.WriteLine($"error: unknown step '{line.Trim()}'");
            break;
    }
}

static Task Step(Action action)
{
    action();
    return Task.CompletedTask;
}
