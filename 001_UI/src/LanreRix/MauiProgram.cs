/*
 * Builds the MAUI app with App as its application and the services registered through
 * RegisterServices.
 */
using LanreRix.ExtensionMethods;

namespace LanreRix;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();
        builder.UseMauiApp<App>();
        builder.RegisterServices();

        return builder.Build();
    }
}
