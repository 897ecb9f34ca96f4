using Microsoft.Extensions.DependencyInjection;

namespace Galbemex.Wfm.LanreRix.Logic.DependencyInjection;

public static class DependencyInjectionExtensions
{
    /// <summary>
    /// Create a new instance of the specified type.
    /// </summary>
    /// <param name="serviceProvider">The service provider.</param>
    /// <param name="type">The type of object to create.</param>
    /// <returns>The new created instance.</returns>
    /// <exception cref="InvalidOperationException">The type could not be created.</exception>
    public static object New(this IServiceProvider serviceProvider, Type type)
    {
        return ActivatorUtilities.CreateInstance(serviceProvider, type);
    }

    /// <summary>
    /// Create a new instance of T.
    /// </summary>
    /// <param name="serviceProvider">The service provider.</param>
    /// <typeparam name="T">The type of instance to create.</typeparam>
    /// <returns>The new created instance.</returns>
    /// <exception cref="InvalidOperationException">The type could not be created.</exception>
    public static T New<T>(this IServiceProvider serviceProvider) where T : class
    {
        return ActivatorUtilities.CreateInstance<T>(serviceProvider);
    }
}
