// Stands in for MAUI Essentials' device, network and storage members (the served Microsoft.Maui.Essentials only throws
// on plain .NET): the stand-in phone is an Android device that is online; preferences and secure storage live in memory,
// and in files of the phone's folder when the host gives it one (Phone.Folder), as a phone keeps them between starts.
using System.Text.Json;
using Microsoft.Maui.StandIn;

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
        public static IPreferences Default { get; } = new PhonePreferences();

        public static bool ContainsKey(string key) => Default.ContainsKey(key);
        public static void Remove(string key) => Default.Remove(key);
        public static void Clear() => Default.Clear();
        public static void Set<T>(string key, T value) => Default.Set(key, value);
        public static T Get<T>(string key, T defaultValue) => Default.Get(key, defaultValue);

        sealed class PhonePreferences : IPreferences
        {
            readonly PhoneStore _Store = new("preferences.json");

            public bool ContainsKey(string key, string? sharedName = null) => _Store.Contains(sharedName ?? string.Empty, key);
            public void Remove(string key, string? sharedName = null) => _Store.Remove(sharedName ?? string.Empty, key);
            public void Clear(string? sharedName = null) => _Store.Clear(sharedName ?? string.Empty);
            /// <summary>
            /// Any value is stored here as JSON, unlike MAUI's preferences, which throw
            /// NotSupportedException for types other than the primitive types, strings and DateTime
            /// they support.
            /// </summary>
            public void Set<T>(string key, T value, string? sharedName = null) => _Store.Set(sharedName ?? string.Empty, key, value);
            public T Get<T>(string key, T defaultValue, string? sharedName = null) => _Store.Get(sharedName ?? string.Empty, key, defaultValue);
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
        public static ISecureStorage Default { get; } = new PhoneSecureStorage();

        public static Task<string?> GetAsync(string key) => Default.GetAsync(key);
        public static Task SetAsync(string key, string value) => Default.SetAsync(key, value);
        public static bool Remove(string key) => Default.Remove(key);
        public static void RemoveAll() => Default.RemoveAll();

        sealed class PhoneSecureStorage : ISecureStorage
        {
            /// <summary>
            /// Values are kept in memory and as plain, unencrypted JSON in the phone's folder,
            /// unlike MAUI's secure storage, which encrypts them with the platform's key store.
            /// </summary>
            readonly PhoneStore _Store = new("secure-storage.json");

            public Task<string?> GetAsync(string key) => Task.FromResult(_Store.Get<string?>(string.Empty, key, null));

            public Task SetAsync(string key, string value)
            {
                _Store.Set(string.Empty, key, value ?? throw new ArgumentNullException(nameof(value)));
                return Task.CompletedTask;
            }

            public bool Remove(string key) => _Store.Remove(string.Empty, key);
            public void RemoveAll() => _Store.Clear(string.Empty);
        }
    }

    // What the phone keeps for the app, by group and key: in memory and, when the phone has a folder (Phone.Folder),
    // in a JSON file there that the app's next start reads.
    sealed class PhoneStore
    {
        readonly Lock _Lock = new();
        readonly string _FileName;
        Dictionary<string, Dictionary<string, JsonElement>>? _Groups;

        public PhoneStore(string fileName) => _FileName = fileName;

        public bool Contains(string group, string key)
        {
            lock (_Lock)
            {
                return Values(group).ContainsKey(key);
            }
        }

        public T Get<T>(string group, string key, T defaultValue)
        {
            lock (_Lock)
            {
                try
                {
                    return Values(group).TryGetValue(key, out var value) && value.ValueKind != JsonValueKind.Null ? value.Deserialize<T>()! : defaultValue;
                }
                catch (JsonException)
                {
                    return defaultValue;
                }
            }
        }

        public void Set<T>(string group, string key, T value) => Change(group, values => values[key] = JsonSerializer.SerializeToElement(value));

        public bool Remove(string group, string key) => Change(group, values => values.Remove(key));

        public void Clear(string group) => Change(group, values =>
        {
            values.Clear();
            return true;
        });

        TResult Change<TResult>(string group, Func<Dictionary<string, JsonElement>, TResult> change)
        {
            lock (_Lock)
            {
                var result = change(Values(group));
                if (Phone.Folder is { } folder)
                {
                    Directory.CreateDirectory(folder);
                    File.WriteAllText(Path.Combine(folder, _FileName), JsonSerializer.Serialize(_Groups));
                }

                return result;
            }
        }

        Dictionary<string, JsonElement> Values(string group)
        {
            _Groups ??= Phone.Folder is { } folder && File.Exists(Path.Combine(folder, _FileName))
                ? JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, JsonElement>>>(File.ReadAllText(Path.Combine(folder, _FileName)))!
                : new();
            return _Groups.TryGetValue(group, out var values) ? values : _Groups[group] = new();
        }
    }
}
