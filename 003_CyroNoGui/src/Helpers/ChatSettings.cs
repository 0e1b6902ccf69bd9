/*
 * Keeps chat drafts in the device settings as a single JSON string, mapping each channel id to its
 * draft text.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Plugin.Settings;

namespace CyroNo.Gui.Helpers
{
    public static class ChatSettings
    {
        const string UnsentMessagesKey = "UnsentMessages";

        /// <summary>
        /// Drafts by channel id, kept on the device; never null.
        /// </summary>
        public static Dictionary<Guid, string> UnsentMessages
        {
            // Each read deserializes a fresh copy, so changing the returned dictionary saves
            // nothing until it is assigned back.
            get
            {
                // Nothing stored yet gives an empty string, which deserializes to null and becomes
                // an empty dictionary.
                var json = CrossSettings.Current.GetValueOrDefault(UnsentMessagesKey, string.Empty);
                return JsonConvert.DeserializeObject<Dictionary<Guid, string>>(json) ?? new Dictionary<Guid, string>();
            }
            set
            {
                CrossSettings.Current.AddOrUpdateValue(UnsentMessagesKey, JsonConvert.SerializeObject(value));
            }
        }
    }
}
