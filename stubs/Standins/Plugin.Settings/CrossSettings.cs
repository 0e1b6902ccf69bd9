// Stands in for Plugin.Settings (Xam.Plugins.Settings): app settings kept as one JSON file in the phone's data folder.
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using Plugin.Settings.Abstractions;
using Standins;

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new JsonFileSettings();
    }

    class JsonFileSettings : ISettings
    {
        string path;
        JObject values;

        // Read again when the phone's data folder changes.
        JObject Values()
        {
            var current = Path.Combine(DeviceStorage.DataPath, "settings.json");
            if (current != path)
            {
                path = current;
                values = File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
            }
            return values;
        }

        T Get<T>(string key, T defaultValue)
        {
            lock (this)
            {
                var value = Values()[key];
                return value == null ? defaultValue : value.ToObject<T>();
            }
        }

        bool Set(string key, object value)
        {
            lock (this)
            {
                Values()[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
                Save();
                return true;
            }
        }

        void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, values.ToString());
        }

        public string GetValueOrDefault(string key, string defaultValue) => Get(key, defaultValue);
        public bool GetValueOrDefault(string key, bool defaultValue) => Get(key, defaultValue);
        public DateTime GetValueOrDefault(string key, DateTime defaultValue) => Get(key, defaultValue);

        public bool AddOrUpdateValue(string key, string value) => Set(key, value);
        public bool AddOrUpdateValue(string key, bool value) => Set(key, value);
        public bool AddOrUpdateValue(string key, DateTime value) => Set(key, value);

        public void Remove(string key)
        {
            lock (this)
            {
                Values().Remove(key);
                Save();
            }
        }

        public void Clear()
        {
            lock (this)
            {
                Values().RemoveAll();
                Save();
            }
        }
    }
}
