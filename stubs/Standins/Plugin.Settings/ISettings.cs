// Stands in for Plugin.Settings (Xam.Plugins.Settings): the settings interface CrossSettings.Current returns.
using System;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        /// <summary>
        /// Only three value types are covered here; the library also has int, long, double,
        /// decimal, Guid and float overloads.
        /// </summary>
        string GetValueOrDefault(string key, string defaultValue);
        bool GetValueOrDefault(string key, bool defaultValue);
        DateTime GetValueOrDefault(string key, DateTime defaultValue);

        bool AddOrUpdateValue(string key, string value);
        bool AddOrUpdateValue(string key, bool value);
        bool AddOrUpdateValue(string key, DateTime value);

        void Remove(string key);
        void Clear();
    }
}
