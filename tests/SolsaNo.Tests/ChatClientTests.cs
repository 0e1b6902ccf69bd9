using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using BravoTix.Client;
using BravoTix.Common;
using BravoTix.Common.Dtos;
using BravoTix.Common.Models;
using JalneRo.Dtos;
using Newtonsoft.Json;
using WelraLia.Core.Helpers;
using WelraLia.Core.Messages;
using WelraLia.Core.Services.Interfaces;
using Xunit;
using Message = BravoTix.Common.Models.Message;
using User = BravoTix.Common.Models.User;

namespace SolsaNo.Tests
{
    public class ChatClientTests : INotificationService, IExceptionReporter
    {
        static readonly DateTimeOffset ServerDate = new DateTimeOffset(2024, 1, 2, 3, 4, 5, TimeSpan.Zero);

        readonly Guid me = Guid.NewGuid(), other = Guid.NewGuid(), channelA = Guid.NewGuid(), channelB = Guid.NewGuid();
        readonly List<Guid> notified = new List<Guid>();
        bool failSend;

        // A chat server holding two channels of "me" and Olga.
        HttpResponseMessage Answer(HttpRequestMessage request, string body)
        {
            var path = request.RequestUri.AbsolutePath;
            string Channel(Guid id) => JsonConvert.SerializeObject(new
            {
                Id = id,
                UserId = me,
                Members = new[] { me, other }.Select(x => new { UserId = x, ChannelId = id, User = new User { Id = x, FirstName = x == me ? "Me" : "Olga" } })
            });

            if (path == "/api/messages" && request.Method == HttpMethod.Post)
            {
                if (failSend)
                {
                    return new HttpResponseMessage(HttpStatusCode.InternalServerError);
                }
                var dto = JsonConvert.DeserializeObject<SendMessageDto>(body);
                return FakeHttpHandler.Json(JsonConvert.SerializeObject(new Message { Id = dto.MessageId, ChannelId = dto.ChannelId, SenderId = dto.SenderId, Text = dto.Text, Date = ServerDate }));
            }
            if (path == "/api/messages")
            {
                return FakeHttpHandler.Json("[]");
            }
            if (path == "/api/Channels")
            {
                return FakeHttpHandler.Json($"[{Channel(channelA)},{Channel(channelB)}]");
            }
            if (path.StartsWith("/api/Channels/") && Guid.TryParse(path.Substring("/api/Channels/".Length), out var id))
            {
                return FakeHttpHandler.Json(Channel(id));
            }
            return FakeHttpHandler.Json(body ?? "");
        }

        async Task Start()
        {
            var uri = new Uri("https://chat.solsano.example");
            await ChatClient.Init(new FakeHttpHandler(Answer), Guid.Empty, "token", new User { Id = me, FirstName = "Me" },
                uri, uri, uri, DevicePlatform.Android, this, this);
            await ChatClient.Current.Channels.GetChannelList(true);
        }

        void Push(PushType type, Guid channelId, Guid messageId, Guid senderId)
        {
            var push = new PushData
            {
                BravoTix = true,
                Type = type.ToString(),
                ChannelId = channelId,
                Complete = true,
                Message = new Message { Id = messageId, ChannelId = channelId, SenderId = senderId, Text = "hello", Date = ServerDate }
            };
            Messenger.Instance.Publish(new PubSubMessageReceivedMessage(this, "users/" + me, JsonConvert.SerializeObject(push)));
        }

        static async Task Until(Func<bool> condition)
        {
            var sw = Stopwatch.StartNew();
            while (!condition() && sw.Elapsed < TimeSpan.FromSeconds(5))
            {
                await Task.Delay(20);
            }
        }

        [Fact]
        public async Task Push_OpenChannelShowsMessageAndStaysRead_OtherChannelCountsUnread()
        {
            await Start();
            var open = await ChatClient.Current.Channels.OpenChannel(channelA);

            Push(PushType.ChatToMe, channelA, Guid.NewGuid(), other);
            Push(PushType.ChatToMe, channelB, Guid.NewGuid(), other);
            await Until(() => ChatClient.Current.UnreadCount == 1 && open.Messages.Count == 1);

            var rows = (await ChatClient.Current.Channels.GetChannelList(false)).ToDictionary(x => x.Id);
            Assert.Equal("Olga", open.Messages.Single().Sender.FirstName);
            Assert.Equal(0, rows[channelA].UnreadCount);
            Assert.Equal(1, rows[channelB].UnreadCount);
            Assert.Equal("Olga: hello", rows[channelB].TagLine);
            Assert.Equal(new[] { channelB }, notified);
        }

        [Fact]
        public async Task Send_MarksSentWithServerDate_OwnPushNotAddedAgain()
        {
            await Start();
            var open = await ChatClient.Current.Channels.OpenChannel(channelA);

            await ChatClient.Current.Channels.Send(open, "hi");
            Push(PushType.ChatFromMe, channelA, open.Messages.Single().Id, me);
            await Task.Delay(100);

            var message = open.Messages.Single();
            Assert.Equal(MessageStatus.Sent, message.MessageStatus);
            Assert.Equal(ServerDate, message.Date);
        }

        [Fact]
        public async Task Send_ServerError_MarksFailed()
        {
            await Start();
            var open = await ChatClient.Current.Channels.OpenChannel(channelA);
            failSend = true;

            await ChatClient.Current.Channels.Send(open, "hi");

            Assert.Equal(MessageStatus.Failed, open.Messages.Single().MessageStatus);
            Assert.Equal("Failed", open.Messages.Single().HumanizedDate);
        }

        public void ClearNotifications(Guid channelId) { }

        public void ShowChatNotification(Guid channelId, string title, string body, string thumbnail, string tag) => notified.Add(channelId);

        public void UreadCountUpdated(int unreadCount) { }

        public void Report(Exception ex) { }
    }
}
