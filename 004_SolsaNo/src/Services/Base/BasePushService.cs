using System;
using System.Collections.Generic;
using SolsaNo.Services.Interfaces;

namespace SolsaNo.Services.Base
{
    /// <summary>
    /// A data push names its content type under "ContentType"; the function registered for that type handles it.
    /// </summary>
    public abstract class BasePushService : IPushService
    {
        /// <summary>
        /// The numbers of SolsaNo.ContentType.
        /// </summary>
        public enum ContentType
        {
            None = 0,
            User = 1,
            Mentor = 2,
            Oil = 3,
            Recipe = 4,
            Use = 5,
            Contact = 6
        }

        /// <summary>
        /// The push's "PushType": Connect is PushType.ContactConnected.
        /// </summary>
        public enum PushActions
        {
            Connect = (int)PushType.ContactConnected
        }

        protected Dictionary<ContentType, Action<IDictionary<string, string>>> pushFunctions;

        public void PushReceived(IDictionary<string, string> pushData)
        {
            if (pushData.TryGetValue("ContentType", out var value)
                && Enum.TryParse(value, out ContentType contentType)
                && pushFunctions.TryGetValue(contentType, out var pushFunction))
            {
                pushFunction(pushData);
            }
        }
    }
}
