/*
 * Builds the body text for a chat push notification from a message.
 */
using System;
using System.Linq;
using BravoTix.Common.Models;

namespace BravoTix.Common.Helpers
{
    public class NotificationHelper
    {
        public static string CreateChatNotificationBody(Message message)
        {
            string messageText = null;

            // Null messages and File or Custom types yield null.
            switch (message?.MessageType)
            {
                case MessageType.Text:
                    // Caps text at 160 characters, e.g. a 200-character text becomes its first
                    // 160.
                    messageText = message?.Text?.Substring(0, Math.Min(message.Text.Length, 160));
                    break;
                case MessageType.Image:
                    messageText = "Sent a photo";
                    break;
            }

            return messageText;
        }
    }
}
