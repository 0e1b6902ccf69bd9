/*
 * Keeps the client-side state of a user's chat channels. One dictionary holds a
 * UserChannelViewModel per channel id, and Merge makes every fetch, create or push reuse that same
 * object, so anything bound to it sees the updates. OpenChannel registers conversations on screen
 * and CloseChannel removes them; while a conversation is registered, its pushes add messages there
 * and mark it read, instead of counting as unread and posting a notification. Sending first shows
 * a message as Sending, then Deliver marks it Sent with the server's date, or Failed. Every change
 * to unread counts is summed into ChatClient.UnreadCount.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BravoTix.Client.Apis;
using BravoTix.Client.Dto;
using BravoTix.Client.ViewModels;
using BravoTix.Common;
using BravoTix.Common.Dtos;
using BravoTix.Common.Helpers;
using BravoTix.Common.Models;
using PushType = JalneRo.Dtos.PushType;

namespace BravoTix.Client.Chat
{
    /// <summary>
    /// Gives handlers both the shared channel row and the message itself.
    /// </summary>
    public delegate void MessageEventHandler(object sender, UserChannelViewModel channel, Message message);

    /// <summary>
    /// The user's channels, one row object per channel kept up to date in place, and the conversations
    /// open on screen.
    /// </summary>
    public class ChannelService
    {
        // Android cancels chat notifications by this tag (NotificationService.ClearNotifications).
        const string NotificationTag = "chat";

        readonly ChatClient client;
        /// <summary>
        /// Every access takes a lock on this dictionary, in UpdateUnreadCount, Find, Merge and
        /// GetChannelList.
        /// </summary>
        readonly Dictionary<Guid, UserChannelViewModel> channels = new Dictionary<Guid, UserChannelViewModel>();
        /// <summary>
        /// Holds ChannelViewModel instances rather than ids, so two instances of the same channel
        /// can both be open, and HandlePush updates each of them.
        /// </summary>
        readonly List<ChannelViewModel> openChannels = new List<ChannelViewModel>();
        /// <summary>
        /// Set after the first full fetch succeeds; after that, GetChannelList serves cached rows
        /// unless refresh is asked for.
        /// </summary>
        bool loaded;

        /// <summary>
        /// Raised for each new message of a channel, received or sent.
        /// </summary>
        public event MessageEventHandler OnMessage;

        internal ChannelService(ChatClient client)
        {
            this.client = client;
        }

        IChannelsApi ChannelsApi => client.Api.ChannelsApi;

        IMessagesApi MessagesApi => client.Api.MessagesApi;

        Guid UserId => client.User.Id;

        public async Task<IEnumerable<UserChannelViewModel>> GetChannelList(bool refresh)
        {
            // If GetChannelsAsync throws, loaded stays false and the exception reaches the caller,
            // so the next call fetches again.
            if (refresh || !loaded)
            {
                // Merge keeps existing row objects in place; channels absent from the server's
                // list are left in the dictionary.
                foreach (var channel in await ChannelsApi.GetChannelsAsync(UserId))
                {
                    Merge(channel);
                }
                loaded = true;
                UpdateUnreadCount();
            }

            lock (channels)
            {
                // Returns a copy, so callers can enumerate it while pushes add channels.
                return channels.Values.ToList();
            }
        }

        public async Task<bool> HideChannel(Guid channelId, bool hidden)
        {
            try
            {
                // The row changes only after the server accepts the call; on failure, the error is
                // reported, the row is left as it was, and false is returned.
                await ChannelsApi.MarkChannelHidden(channelId, UserId, hidden);
            }
            catch (Exception ex)
            {
                ChatClient.ExceptionReporter?.Report(ex);
                return false;
            }

            // If the channel is not loaded here, only the server-side state changes.
            var row = Find(channelId);
            if (row != null)
            {
                row.Hidden = hidden;
            }
            return true;
        }

        /// <summary>
        /// The channel of the given people and the user, found or created by the server.
        /// </summary>
        public async Task<UserChannelViewModel> CreateChannel(IEnumerable<JalneRo.Dtos.User> users)
        {
            // The given users are mapped to the chat User model and the current user is appended,
            // so callers pass only the other members.
            var members = users.Select(x => new User { Id = x.Id, FirstName = x.FirstName, LastName = x.LastName, PictureUri = x.PictureUri }).ToList();
            members.Add(client.User);

            // When the server returns a channel this service already knows, Merge hands back the
            // existing row.
            return Merge(await ChannelsApi.CreateChannelAsync(new CreateChannelDto { Members = members }));
        }

        public async Task<ChannelViewModel> OpenChannel(Guid channelId)
        {
            // The channel is merged first, so the conversation wraps the shared row; then its
            // whole history is loaded, with each sender looked up among the channel's members.
            var channel = new ChannelViewModel(Merge(await ChannelsApi.GetChannelAsync(UserId, channelId)));
            foreach (var message in await MessagesApi.GetMessages(channelId))
            {
                channel.AddMessage(MessageViewModel.From(message, channel.FindUser(message.SenderId)));
            }

            // The conversation is registered only after its history has loaded, so a push arriving
            // meanwhile still counts as unread until MarkRead resets it.
            await OpenChannel(channel);
            return channel;
        }

        /// <summary>
        /// The channel counts as on screen until CloseChannel: its messages arrive there and it stays read.
        /// </summary>
        public async Task OpenChannel(ChannelViewModel channel)
        {
            lock (openChannels)
            {
                // An instance that is already registered is not added twice, so calling this again
                // only marks the channel read again.
                if (!openChannels.Contains(channel))
                {
                    openChannels.Add(channel);
                }
            }

            await MarkRead(channel.Id);
        }

        public void CloseChannel(ChannelViewModel channel)
        {
            lock (openChannels)
            {
                openChannels.Remove(channel);
            }
        }

        /// <summary>
        /// Fetches the messages after the newest one the server has confirmed.
        /// </summary>
        public async Task LoadNewerMessages(ChannelViewModel channel)
        {
            try
            {
                // Messages still Sending or marked Failed are skipped when choosing the anchor; if
                // no message is Sent yet, null is passed.
                var lastMessageId = channel.Messages.LastOrDefault(x => x.MessageStatus == MessageStatus.Sent)?.Id;
                // If the call fails, the error is reported and the conversation keeps the messages
                // it already has.
                foreach (var message in await MessagesApi.GetMessages(channel.Id, lastMessageId))
                {
                    channel.AddMessage(MessageViewModel.From(message, channel.FindUser(message.SenderId)));
                }
            }
            catch (Exception ex)
            {
                ChatClient.ExceptionReporter?.Report(ex);
            }
        }

        public async Task Send(ChannelViewModel channel, string text)
        {
            var message = NewMessage(channel, text, MessageType.Text);
            // The message appears with status Sending before any network call is made.
            channel.AddMessage(message);

            await Deliver(channel, message);
        }

        /// <summary>
        /// Shows the local file at once, uploads it, then sends the message with the uploaded image's URL.
        /// </summary>
        public async Task SendImageMessage(ChannelViewModel channel, string text, string path, int width, int height)
        {
            var message = NewMessage(channel, text, MessageType.Image);
            // Until the upload returns, ImageUrl holds the local file path so the picture can be
            // shown; the ratio is written as width:height, so 1080 by 720 gives "1080:720".
            message.ImageUrl = path;
            message.ImageAspectRatio = $"{width}:{height}";
            channel.AddMessage(message);

            try
            {
                var upload = await client.Resources.ResourceApi.UploadChatImage(new FileInfo(path));
                message.ImageUrl = upload.Url;
            }
            catch (Exception ex)
            {
                ChatClient.ExceptionReporter?.Report(ex);
                // A failed upload marks the message Failed and never reaches Deliver, so nothing
                // is sent to the server and OnMessage is not raised.
                message.MessageStatus = MessageStatus.Failed;
                return;
            }

            await Deliver(channel, message);
        }

        /// <summary>
        /// The id made here is sent to the server as MessageId. Date is expressed in server time:
        /// with the device clock 5 s ahead, the offset is 5 s and is subtracted from now.
        /// </summary>
        MessageViewModel NewMessage(ChannelViewModel channel, string text, MessageType messageType)
        {
            return new MessageViewModel
            {
                Id = Guid.NewGuid(),
                ChannelId = channel.Id,
                SenderId = UserId,
                Sender = client.User,
                Text = text,
                MessageType = messageType,
                // ServerTimeOffset is local minus server time.
                Date = DateTimeOffset.Now - client.ServerTimeOffset,
                MessageStatus = MessageStatus.Sending
            };
        }

        async Task Deliver(ChannelViewModel channel, MessageViewModel message)
        {
            try
            {
                // The server's returned Date then replaces the locally estimated one.
                var sent = await MessagesApi.SendMessage(new SendMessageDto
                {
                    MessageId = message.Id,
                    SenderId = message.SenderId,
                    ChannelId = message.ChannelId,
                    Text = message.Text,
                    ImageUrl = message.ImageUrl,
                    ImageAspectRatio = message.ImageAspectRatio,
                    MessageType = message.MessageType
                });

                message.Date = sent.Date;
                message.MessageStatus = MessageStatus.Sent;
            }
            catch (Exception ex)
            {
                ChatClient.ExceptionReporter?.Report(ex);
                // On failure, the message stays in the conversation marked Failed, while the
                // channel row and OnMessage are left untouched.
                message.MessageStatus = MessageStatus.Failed;
                return;
            }

            // The row's preview moves to this message, and listeners are told, only after a
            // successful send.
            UpdateLastMessage(channel.Row, message);
            OnMessage?.Invoke(this, channel.Row, message);
        }

        /// <summary>
        /// A chat push from pub/sub or a push notification.
        /// </summary>
        internal async Task HandlePush(PushData push)
        {
            // A Type that does not parse as a PushType, such as null, is ignored.
            if (!Enum.TryParse<PushType>(push.Type, out var type))
            {
                return;
            }

            // ChatClearUnread zeroes the row's count if the channel is known, recomputes the total
            // and removes the channel's notifications; it does no fetch and raises no event.
            if (type == PushType.ChatClearUnread)
            {
                var cleared = Find(push.ChannelId);
                if (cleared != null)
                {
                    cleared.UnreadCount = 0;
                }
                UpdateUnreadCount();
                client.NotificationService?.ClearNotifications(push.ChannelId);
                return;
            }

            if (type != PushType.ChatToMe && type != PushType.ChatFromMe)
            {
                return;
            }

            var message = push.Message;

            // A channel new to this device comes with the server's unread count, this message included.
            var row = Find(push.ChannelId);
            // The fetched flag records this case for the unread step below, which then leaves the
            // server's count as it is.
            var fetched = row == null;
            if (fetched)
            {
                row = Merge(await ChannelsApi.GetChannelAsync(UserId, push.ChannelId));
            }

            List<ChannelViewModel> open;
            // The open list is copied under the lock, so the awaits below run without holding it
            // and CloseChannel is not blocked.
            lock (openChannels)
            {
                open = openChannels.Where(x => x.Id == push.ChannelId).ToList();
            }

            // When the push carries no message, the row's preview stays as it is and open
            // conversations fetch newer messages instead.
            if (message != null)
            {
                UpdateLastMessage(row, message);
            }

            foreach (var channel in open)
            {
                // Only a complete push that carries a message is added directly; otherwise the
                // conversation asks the server for everything after its last Sent message.
                if (push.Complete && message != null)
                {
                    // A message sent from here is there already under the same id.
                    channel.AddMessage(MessageViewModel.From(message, channel.FindUser(message.SenderId)));
                }
                else
                {
                    await LoadNewerMessages(channel);
                }
            }

            // If any instance of the channel is on screen, the channel is marked read. Otherwise
            // only ChatToMe counts as unread and shows a notification, while ChatFromMe just
            // updates the row.
            if (open.Count > 0)
            {
                await MarkRead(push.ChannelId);
            }
            else if (type == PushType.ChatToMe)
            {
                if (!fetched)
                {
                    row.UnreadCount++;
                }
                UpdateUnreadCount();

                // The sender's name and picture come from the row's members; if the sender is not
                // found or there is no message, the title " " trims to an empty string.
                var sender = row.Members?.FirstOrDefault(x => x.UserId == message?.SenderId)?.User;
                client.NotificationService?.ShowChatNotification(row.Id, $"{sender?.FirstName} {sender?.LastName}".Trim(),
                    NotificationHelper.CreateChatNotificationBody(message), sender?.PictureUri, NotificationTag);
            }

            if (message != null)
            {
                // Raised for both push types, whether or not a notification was shown, and always
                // with the shared row.
                OnMessage?.Invoke(this, row, message);
            }
        }

        /// <summary>
        /// The local count and the notifications are cleared before the server call, so a failed
        /// MarkChannelRead is only reported and the channel still shows as read here.
        /// </summary>
        async Task MarkRead(Guid channelId)
        {
            var row = Find(channelId);
            if (row != null)
            {
                row.UnreadCount = 0;
            }
            UpdateUnreadCount();
            client.NotificationService?.ClearNotifications(channelId);

            try
            {
                await ChannelsApi.MarkChannelRead(channelId, UserId);
            }
            catch (Exception ex)
            {
                ChatClient.ExceptionReporter?.Report(ex);
            }
        }

        static void UpdateLastMessage(UserChannelViewModel row, Message message)
        {
            row.LastMessageSenderId = message.SenderId;
            row.LastMessageText = message.Text;
            row.LastMessageDate = message.Date;
        }

        void UpdateUnreadCount()
        {
            lock (channels)
            {
                // Sums every known row, hidden ones included; for example, counts of 2, 0 and 3
                // give 5.
                client.UnreadCount = channels.Values.Sum(x => x.UnreadCount);
            }
        }

        UserChannelViewModel Find(Guid channelId)
        {
            lock (channels)
            {
                return channels.TryGetValue(channelId, out var row) ? row : null;
            }
        }

        /// <summary>
        /// Keeps one row object per channel: a known channel takes the server's values in place.
        /// </summary>
        UserChannelViewModel Merge(UserChannelViewModel channel)
        {
            lock (channels)
            {
                // For a new id, the incoming object itself becomes the shared row; for a known id,
                // only the fields assigned below are copied and the incoming object is dropped.
                if (!channels.TryGetValue(channel.Id, out var row))
                {
                    channels[channel.Id] = channel;
                    return channel;
                }

                row.Members = channel.Members;
                row.MemberKey = channel.MemberKey;
                row.UserId = channel.UserId;
                row.LastMessageSenderId = channel.LastMessageSenderId;
                row.LastMessageText = channel.LastMessageText;
                row.LastMessageDate = channel.LastMessageDate;
                row.UnreadCount = channel.UnreadCount;
                row.Hidden = channel.Hidden;
                return row;
            }
        }
    }
}
