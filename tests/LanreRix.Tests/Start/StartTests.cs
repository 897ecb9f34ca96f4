using LanreRix.UI.MainShell;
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
    [Fact]
    public void Program_starts_and_shows_the_shell()
    {
        using var app = new TestApp(demo: false);

        Assert.IsType<AppShell>(app.Shell);
        Assert.Same(app.Shell, Shell.Current);
    }
}
