/*
 * Reads and writes two strings in the device's plugin settings store, returning null for either
 * until a value has been saved.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace WelraLia.Core.Helpers
{
    public static class HLSettings
    {
        private const string MqttClientIdKey = "mqtt_client_id";
        private const string AuthTokenKey = "hl_auth_token";

        /// <summary>
        /// Resolved on each access, so every read and write goes to CrossSettings.Current.
        /// </summary>
        private static ISettings AppSettings => CrossSettings.Current;

        public static string MqttClientId
        {
            get => AppSettings.GetValueOrDefault(MqttClientIdKey, null);
            set => AppSettings.AddOrUpdateValue(MqttClientIdKey, value);
        }

        public static string AuthToken
        {
            get => AppSettings.GetValueOrDefault(AuthTokenKey, null);
            set => AppSettings.AddOrUpdateValue(AuthTokenKey, value);
        }
    }
}
