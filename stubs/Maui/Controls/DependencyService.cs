// Stands in for MAUI's DependencyService (platform implementations registered by type and fetched as one global
// instance or a new one each time): MAUI can't be had here, see stubs/Maui.
using System.Collections.Concurrent;

namespace Microsoft.Maui.Controls;

public enum DependencyFetchTarget
{
    GlobalInstance,
    NewInstance
}

public static class DependencyService
{
    static readonly ConcurrentDictionary<Type, Type> _Implementations = new();
    static readonly ConcurrentDictionary<Type, object> _GlobalInstances = new();

    public static void Register<T>() where T : class => _Implementations[typeof(T)] = typeof(T);

    public static void Register<T, TImpl>() where T : class where TImpl : class, T => _Implementations[typeof(T)] = typeof(TImpl);

    public static T Get<T>(DependencyFetchTarget fetchTarget = DependencyFetchTarget.GlobalInstance) where T : class
    {
        if (!_Implementations.TryGetValue(typeof(T), out var implementation))
        {
            return null!;
        }

        return fetchTarget == DependencyFetchTarget.GlobalInstance
            ? (T)_GlobalInstances.GetOrAdd(typeof(T), _ => Activator.CreateInstance(implementation)!)
            : (T)Activator.CreateInstance(implementation)!;
    }
}
