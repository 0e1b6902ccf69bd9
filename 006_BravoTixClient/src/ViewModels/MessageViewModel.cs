/*
 * Adapts a Message for display in a conversation by adding a date-visibility flag and a date text
 * that shows the delivery status first. ChannelViewModel.AddMessage sets the flag when it appends
 * the message. The OnPropertyChanged override keeps the text current, because each change of Date
 * is reported again as a change of HumanizedDate. From copies a Message field by field and
 * attaches the sender.
 */
using BravoTix.Client.Extensions;
using BravoTix.Common;
using BravoTix.Common.Models;

namespace BravoTix.Client.ViewModels
{
    /// <summary>
    /// A message as a conversation shows it, with its sender resolved from the channel's members.
    /// </summary>
    public class MessageViewModel : Message
    {
        bool _isDateVisible;

        /// <summary>
        /// SetProperty raises PropertyChanged only when the flag actually flips, so setting the
        /// same value again raises no event.
        /// </summary>
        public bool IsDateVisible { get => _isDateVisible; set => SetProperty(ref _isDateVisible, value); }

        public string HumanizedDate
        {
            get
            {
                // Sending and Failed replace the time text, so an unsent message shows its state;
                // any other status falls through to Date.Humanize().
                switch (MessageStatus)
                {
                    case MessageStatus.Sending:
                        return "Sending...";
                    case MessageStatus.Failed:
                        return "Failed";
                    default:
                        return Date.Humanize();
                }
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            // The base call comes first, so listeners get Date's own notification before the
            // derived HumanizedDate one.
            base.OnPropertyChanged(propertyName);

            // Status changes raise Date too (Message.MessageStatus), so this covers both.
            if (propertyName == nameof(Date))
            {
                base.OnPropertyChanged(nameof(HumanizedDate));
            }
        }

        /// <summary>
        /// Any Message field not listed here keeps its default. Sender is taken as given and is
        /// null when FindUser matched no member.
        /// </summary>
        internal static MessageViewModel From(Message message, User sender)
        {
            return new MessageViewModel
            {
                Id = message.Id,
                ChannelId = message.ChannelId,
                SenderId = message.SenderId,
                Text = message.Text,
                ImageUrl = message.ImageUrl,
                ImageAspectRatio = message.ImageAspectRatio,
                Date = message.Date,
                MessageType = message.MessageType,
                CustomMessageType = message.CustomMessageType,
                CustomMessageData = message.CustomMessageData,
                Deleted = message.Deleted,
                Edited = message.Edited,
                MessageStatus = message.MessageStatus,
                Sender = sender
            };
        }
    }
}
