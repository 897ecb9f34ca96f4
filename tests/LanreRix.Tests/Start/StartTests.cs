using LanreRix.UI.MainShell;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace LanreRix.Tests.Start;

// The app is one per process (Application.Current, Shell.Current): tests that start it share this collection.
[CollectionDefinition(Name, DisableParallelization = true)]
public sealed class AppCollection
{
    public const string Name = "App";
}

[Collection(AppCollection.Name)]
public class StartTests
{
    // Starts the program as the phone (and the host) does: MauiProgram, the Application from its services, its window.
    public static Shell StartApp()
    {
        var app = MauiProgram.CreateMauiApp();
        var window = app.Services.GetRequiredService<IApplication>().CreateWindow(null);
        window.Created();
        return Assert.IsAssignableFrom<Shell>(Application.Current!.MainPage);
    }

    [Fact]
    public void Program_starts_and_shows_the_shell()
    {
        var shell = StartApp();

        Assert.IsType<AppShell>(shell);
        Assert.Same(shell, Shell.Current);
    }
}
