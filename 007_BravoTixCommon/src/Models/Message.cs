/*
 * Chat message model whose status and edit time go through the ObservableObject base's
 * SetProperty, so listeners are told of changes. Its Channel is written to JSON only when
 * SerializeChannel is set, and Sender is never written.
 */
using System;

namespace BravoTix.Common.Models
{
    using Newtonsoft.Json;

    public class Message : BaseModel
    {
        private MessageStatus _messageStatus;
        public Guid ChannelId { get; set; }
        public Guid SenderId { get; set; }

        public string Text { get; set; }

        public string ImageUrl { get; set; }

        public string ImageAspectRatio { get; set; }

        public DateTimeOffset Date { get; set; }

        public MessageType MessageType { get; set; }

        public string CustomMessageType { get; set; }

        public string CustomMessageData { get; set; }

        public DateTimeOffset? Deleted { get; set; }
        private DateTimeOffset? _edited;

        /// <summary>
        /// Setting the status also raises a Date change so the shown timestamp refreshes while
        /// sending.
        /// </summary>
        public MessageStatus MessageStatus
        {
            get => this._messageStatus;
            set
            {
                this.SetProperty(ref this._messageStatus, value);

                // this is a hack to refresh the time while a message is sending
                this.OnPropertyChanged(nameof(this.Date));
            }
        }

        public DateTimeOffset? Edited { get => this._edited; set => this.SetProperty(ref this._edited, value); }

        public Channel Channel { get; set; }

        [JsonIgnore]
        public User Sender { get; set; }

        /// <summary>
        /// Shallow copy: Channel, Sender and strings are shared with the original, not duplicated.
        /// </summary>
        public Message Clone()
        {
            return (Message)this.MemberwiseClone();
        }

        // Controls whether the message's channel is included when the message is serialized.
        [JsonIgnore]
        public bool SerializeChannel { get; set; }

        /// <summary>
        /// Json.NET calls this by naming convention; SerializeChannel defaults to false, so Channel
        /// is omitted unless it is set.
        /// </summary>
        public bool ShouldSerializeChannel()
        {
            return this.SerializeChannel;
        }
    }
}
