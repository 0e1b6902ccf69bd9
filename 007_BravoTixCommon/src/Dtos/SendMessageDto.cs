/*
 * Request payload for sending a message, mirroring the content fields of Message; the client
 * supplies the message, sender and channel ids.
 */
using System;
using BravoTix.Common.Models;

namespace BravoTix.Common.Dtos
{
    public class SendMessageDto
    {
        public Guid MessageId { get; set; }

        public Guid SenderId { get; set; }

        public Guid ChannelId { get; set; }

        public string Text { get; set; }

        public string ImageUrl { get; set; }

        public string ImageAspectRatio { get; set; }

        public MessageType MessageType { get; set; }

        public string CustomMessageType { get; set; }

        public string CustomMessageData { get; set; }
    }
}
