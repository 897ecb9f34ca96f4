// Stands in for MAUI's app host (Microsoft.Maui.Hosting is not served here): the builder's services are a real
// Microsoft.Extensions.DependencyInjection collection; Build() makes the provider that pages and the app come from.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Microsoft.Maui.Hosting
{
    public sealed class MauiAppBuilder
    {
        internal MauiAppBuilder()
        {
        }

        public IServiceCollection Services { get; } = new ServiceCollection();

        public MauiApp Build() => new(Services.BuildServiceProvider());
    }

    public sealed class MauiApp : IDisposable
    {
        internal MauiApp(ServiceProvider services)
        {
            Services = services;
            Current = this;
        }

        // The app last built: where templates and routes get their pages.
        internal static MauiApp? Current { get; private set; }

        public IServiceProvider Services { get; }

        public static MauiAppBuilder CreateBuilder(bool useDefaults = true) => new();

        public void Dispose() => ((ServiceProvider)Services).Dispose();
    }
}

namespace Microsoft.Maui.Controls.Hosting
{
    public static class AppHostBuilderExtensions
    {
        public static Maui.Hosting.MauiAppBuilder UseMauiApp<TApp>(this Maui.Hosting.MauiAppBuilder builder)
            where TApp : class, IApplication
        {
            builder.Services.TryAddSingleton<IApplication, TApp>();
            return builder;
        }
    }
}
