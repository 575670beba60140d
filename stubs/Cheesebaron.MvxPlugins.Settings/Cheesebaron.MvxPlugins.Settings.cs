// Stand-in for Cheesebaron.MvxPlugins.Settings (the MvvmCross settings plugin). It does the work in
// plain .NET: an in-memory key/value store, one per "roaming" flag, values kept as objects.
using System;
using System.Collections.Generic;
using System.Globalization;
using Cheesebaron.MvxPlugins.Settings.Interfaces;
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;

namespace Cheesebaron.MvxPlugins.Settings
{
    public class Settings : ISettings
    {
        readonly object _lock = new object();
        readonly Dictionary<string, object> _local = new Dictionary<string, object>();
        readonly Dictionary<string, object> _roaming = new Dictionary<string, object>();

        /// <summary>
        /// Values written with roaming true are kept apart from values written with false, so each
        /// flag sees only its own keys. The plugin's Android store ignores the roaming flag and
        /// keeps a single set of keys.
        /// </summary>
        Dictionary<string, object> Store(bool roaming) => roaming ? _roaming : _local;

        public T GetValue<T>(string key, T defaultValue = default(T), bool roaming = false)
        {
            if (key == null)
                throw new ArgumentNullException(nameof(key));
            object stored;
            lock (_lock)
            {
                if (!Store(roaming).TryGetValue(key, out stored))
                    return defaultValue;
            }
            if (stored is T typed)
                return typed;
            if (stored == null)
                return default(T) == null ? default(T) : defaultValue;
            try
            {
                return (T)ConvertTo(stored, typeof(T));
            }
            catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException || e is ArgumentException)
            {
                return defaultValue;
            }
        }

        static object ConvertTo(object value, Type type)
        {
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsEnum)
                return value is string name ? Enum.Parse(target, name, true) : Enum.ToObject(target, value);
            if (value is string text)
            {
                if (target == typeof(Guid)) return Guid.Parse(text);
                if (target == typeof(DateTimeOffset)) return DateTimeOffset.Parse(text, CultureInfo.InvariantCulture);
                if (target == typeof(TimeSpan)) return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
            }
            if (target == typeof(string))
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }

        public bool AddOrUpdateValue<T>(string key, T value = default(T), bool roaming = false)
        {
            if (key == null)
                throw new ArgumentNullException(nameof(key));
            lock (_lock)
            {
                var store = Store(roaming);
                object old;
                var changed = !store.TryGetValue(key, out old) || !Equals(old, value);
                store[key] = value;
                return changed;
            }
        }

        public bool DeleteValue(string key, bool roaming = false)
        {
            if (key == null)
                throw new ArgumentNullException(nameof(key));
            lock (_lock)
                return Store(roaming).Remove(key);
        }

        public bool Contains(string key, bool roaming = false)
        {
            if (key == null)
                throw new ArgumentNullException(nameof(key));
            lock (_lock)
                return Store(roaming).ContainsKey(key);
        }

        public bool ClearAllValues(bool roaming = false)
        {
            lock (_lock)
                Store(roaming).Clear();
            return true;
        }
    }

    /// <summary>
    /// Registers ISettings: the device's store when a host set one (<see cref="Device"/>: like the plugin's store on a
    /// phone it outlives the app, so a later start, a fresh IoC container loading the plugin again, finds the same
    /// values), else a new in-memory <see cref="Settings"/> store.
    /// </summary>
    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();
        public static Settings Device { get; set; }
        public void EnsureLoaded()
        {
            Mvx.RegisterSingleton<ISettings>(Device ?? new Settings());
        }
    }
}

namespace Cheesebaron.MvxPlugins.Settings.Interfaces
{
    public interface ISettings
    {
        T GetValue<T>(string key, T defaultValue = default(T), bool roaming = false);
        bool AddOrUpdateValue<T>(string key, T value = default(T), bool roaming = false);
        bool DeleteValue(string key, bool roaming = false);
        bool Contains(string key, bool roaming = false);
        bool ClearAllValues(bool roaming = false);
    }
}
