namespace JalneRo.Dtos
{
    /// <summary>
    /// Null title, body, sound and badge are left out of the JSON, while a null tag or click action
    /// is written as an explicit null.
    /// </summary>
    public class NotificationDto
    {
        /**
     * The notification's title.
     */
        [Newtonsoft.Json.JsonProperty("title", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Title { get; set; }
        /**
         * The notification's body text.
         */
        [Newtonsoft.Json.JsonProperty("body", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Body { get; set; }
        /**
         * The sound to play when the device receives the notification. Supports "default" or the filename of a sound resource bundled in the app. Sound files must reside in /res/raw/.
         */
        [Newtonsoft.Json.JsonProperty("sound", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Sound { get; set; }
        /**
         * The value of the badge on the home screen app icon.
         * If not specified, the badge is not changed.
         * If set to 0, the badge is removed.
         */
        [Newtonsoft.Json.JsonProperty("badge", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Badge { get; set; }
        /**
         * Identifier used to replace existing notifications in the notification drawer.
         * If not specified, each request creates a new notification.
         * If specified and a notification with the same tag is already being shown, the new notification replaces the existing one in the notification drawer.
         */
        [Newtonsoft.Json.JsonProperty("tag")]
        public string Tag { get; set; }
        /**
         * The action associated with a user click on the notification.
         * If specified, an activity with a matching Intent Filter is launched when a user clicks on the notification.
         */
        [Newtonsoft.Json.JsonProperty("click_action")]
        public string ClickAction { get; set; }

        /// <summary>
        /// Serialized even when null, like tag and click action.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("thumbnail")]
        public string Thumbnail { get; set; }
    }
}
