// Stands in for MAUI Essentials' device, network and storage members (the served Microsoft.Maui.Essentials only throws
// on plain .NET): the stand-in phone is an Android device that is online; preferences and secure storage live in memory.
using System.Collections.Concurrent;

namespace Microsoft.Maui.Devices
{
    public readonly record struct DevicePlatform(string Name)
    {
        public static DevicePlatform Android { get; } = new("Android");
        public static DevicePlatform iOS { get; } = new("iOS");

        public override string ToString() => Name;
    }

    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Android;
        public static string Model => "Stand-in phone";
        public static string Manufacturer => "LanreRix.Host";
        public static string Name => Environment.MachineName;
        public static string VersionString => Environment.OSVersion.Version.ToString();
    }
}

namespace Microsoft.Maui.Networking
{
    public enum NetworkAccess { Unknown, None, Local, ConstrainedInternet, Internet }

    public interface IConnectivity
    {
        NetworkAccess NetworkAccess { get; }
    }

    public static class Connectivity
    {
        public static IConnectivity Current { get; } = new PhoneConnectivity();

        public static NetworkAccess NetworkAccess => Current.NetworkAccess;

        sealed class PhoneConnectivity : IConnectivity
        {
            public NetworkAccess NetworkAccess => NetworkAccess.Internet;
        }
    }
}

namespace Microsoft.Maui.Storage
{
    public interface IPreferences
    {
        bool ContainsKey(string key, string? sharedName = null);
        void Remove(string key, string? sharedName = null);
        void Clear(string? sharedName = null);
        void Set<T>(string key, T value, string? sharedName = null);
        T Get<T>(string key, T defaultValue, string? sharedName = null);
    }

    public static class Preferences
    {
        public static IPreferences Default { get; } = new MemoryPreferences();

        public static bool ContainsKey(string key) => Default.ContainsKey(key);
        public static void Remove(string key) => Default.Remove(key);
        public static void Clear() => Default.Clear();
        public static void Set<T>(string key, T value) => Default.Set(key, value);
        public static T Get<T>(string key, T defaultValue) => Default.Get(key, defaultValue);

        sealed class MemoryPreferences : IPreferences
        {
            readonly ConcurrentDictionary<(string, string), object?> _Values = new();

            public bool ContainsKey(string key, string? sharedName = null) => _Values.ContainsKey((sharedName ?? string.Empty, key));
            public void Remove(string key, string? sharedName = null) => _Values.TryRemove((sharedName ?? string.Empty, key), out _);

            public void Clear(string? sharedName = null)
            {
                foreach (var key in _Values.Keys.Where(k => k.Item1 == (sharedName ?? string.Empty)))
                {
                    _Values.TryRemove(key, out _);
                }
            }

            public void Set<T>(string key, T value, string? sharedName = null) => _Values[(sharedName ?? string.Empty, key)] = value;

            public T Get<T>(string key, T defaultValue, string? sharedName = null)
                => _Values.TryGetValue((sharedName ?? string.Empty, key), out var value) && value is T typed ? typed : defaultValue;
        }
    }

    public interface ISecureStorage
    {
        Task<string?> GetAsync(string key);
        Task SetAsync(string key, string value);
        bool Remove(string key);
        void RemoveAll();
    }

    public static class SecureStorage
    {
        public static ISecureStorage Default { get; } = new MemorySecureStorage();

        public static Task<string?> GetAsync(string key) => Default.GetAsync(key);
        public static Task SetAsync(string key, string value) => Default.SetAsync(key, value);
        public static bool Remove(string key) => Default.Remove(key);
        public static void RemoveAll() => Default.RemoveAll();

        sealed class MemorySecureStorage : ISecureStorage
        {
            readonly ConcurrentDictionary<string, string> _Values = new();

            public Task<string?> GetAsync(string key) => Task.FromResult(_Values.TryGetValue(key, out var value) ? value : null);

            public Task SetAsync(string key, string value)
            {
                _Values[key] = value ?? throw new ArgumentNullException(nameof(value));
                return Task.CompletedTask;
            }

            public bool Remove(string key) => _Values.TryRemove(key, out _);
            public void RemoveAll() => _Values.Clear();
        }
    }
}
