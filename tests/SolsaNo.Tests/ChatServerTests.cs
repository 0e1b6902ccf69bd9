using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using BravoTix.Client;
using BravoTix.Client.Apis;
using BravoTix.Common;
using BravoTix.Common.Dtos;
using JalneRo.Dtos;
using MQTTnet;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestLess;
using SolsaNo.Server;
using WelraLia.Core.Helpers;
using WelraLia.Core.Messages;
using Xunit;
using User = BravoTix.Common.Models.User;

namespace SolsaNo.Tests
{
    public class ChatServerTests : IAsyncLifetime
    {
        ServerHost host;

        public async Task InitializeAsync()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var mqttPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            host = await ServerHost.StartAsync("http://127.0.0.1:0", null, mqttPort);
        }

        public async Task DisposeAsync() => await host.DisposeAsync();

        // Signs up on the app API; the chat user has the app user's id.
        async Task<(User user, string token)> SignUp(string name)
        {
            using var http = new HttpClient { BaseAddress = new Uri(host.Url) };
            var signUp = await http.PostAsync("/users", new StringContent(JsonConvert.SerializeObject(new { LoginEmail = name + "@example.com", Password = "secret" }), Encoding.UTF8, "application/json"));
            var token = (string)JObject.Parse(await signUp.Content.ReadAsStringAsync())["access_token"];
            http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            var me = JObject.Parse(await http.GetStringAsync("/users/me"));
            return (new User { Id = (Guid)me["Id"], FirstName = name, LastName = "Test" }, token);
        }

        Task Login((User user, string token) account) =>
            ChatClient.Init(new HttpClientHandler(), Guid.NewGuid(), account.token, account.user, new Uri(host.Url), new Uri(host.Url), new Uri(host.Url), DevicePlatform.Android, null, null);

        T Api<T>(string token)
        {
            var http = new HttpClient { BaseAddress = new Uri(host.Url) };
            if (token != null)
                http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            return RestClient.For<T>(http, new JsonRestSettings());
        }

        async Task<Guid> CreateChannel((User user, string token) caller, params User[] members) =>
            (await Api<IChannelsApi>(caller.token).CreateChannelAsync(new CreateChannelDto { Members = members.ToList() })).Id;

        Task Send((User user, string token) sender, Guid channelId, string text) =>
            Api<IMessagesApi>(sender.token).SendMessage(new SendMessageDto { MessageId = Guid.NewGuid(), SenderId = sender.user.Id, ChannelId = channelId, Text = text });

        [Fact]
        public async Task Conversation_UnreadForTheOtherUntilOpened()
        {
            var ann = await SignUp("Ann");
            var bob = await SignUp("Bob");
            await Login(bob);
            await Login(ann);
            var created = await ChatClient.Current.Channels.CreateChannel(new[] { new JalneRo.Dtos.User { Id = bob.user.Id, FirstName = "Bob", LastName = "Test" } });
            var annChannel = await ChatClient.Current.Channels.OpenChannel(created.Id);
            await ChatClient.Current.Channels.Send(annChannel, "hello");
            Assert.Equal(MessageStatus.Sent, annChannel.Messages.Single().MessageStatus);

            await Login(bob);
            var row = (await ChatClient.Current.Channels.GetChannelList(true)).Single();
            Assert.Equal((1, 1, "Ann: hello", "Ann Test"), (row.UnreadCount, ChatClient.Current.UnreadCount, row.TagLine, row.MemberNames));

            var bobChannel = await ChatClient.Current.Channels.OpenChannel(row.Id);
            Assert.Equal(("Ann", "hello"), (bobChannel.Messages.Single().Sender.FirstName, bobChannel.Messages.Single().Text));
            Assert.Equal(0, (await ChatClient.Current.Channels.GetChannelList(true)).Single().UnreadCount);
        }

        [Fact]
        public async Task UnreadCountsPerMember_MessagesAfterLastMessageId_NeedsToken()
        {
            var ann = await SignUp("Ann");
            var bob = await SignUp("Bob");
            var channelId = await CreateChannel(ann, ann.user, bob.user);
            Assert.Equal(channelId, await CreateChannel(bob, bob.user, ann.user));
            foreach (var text in new[] { "1", "2", "3" })
                await Send(ann, channelId, text);

            var channels = Api<IChannelsApi>(ann.token);
            Assert.Equal(3, (await channels.GetChannelAsync(bob.user.Id, channelId)).UnreadCount);
            Assert.Equal(0, (await channels.GetChannelAsync(ann.user.Id, channelId)).UnreadCount);

            var messages = Api<IMessagesApi>(bob.token);
            var first = (await messages.GetMessages(channelId)).First();
            Assert.Equal(new[] { "2", "3" }, (await messages.GetMessages(channelId, first.Id)).Select(x => x.Text));
            Assert.Equal(new[] { "2" }, (await messages.GetMessages(channelId, first.Id, 1)).Select(x => x.Text));

            await Assert.ThrowsAsync<HttpRequestException>(() => Api<IMessagesApi>(null).GetMessages(channelId));
        }

        [Fact]
        public async Task Hidden_IsPerUser_UntilANewMessage()
        {
            var ann = await SignUp("Ann");
            var bob = await SignUp("Bob");
            var channelId = await CreateChannel(ann, ann.user, bob.user);
            var channels = Api<IChannelsApi>(ann.token);

            await channels.MarkChannelHidden(channelId, ann.user.Id, true);
            Assert.True((await channels.GetChannelsAsync(ann.user.Id)).Single().Hidden);
            Assert.False((await channels.GetChannelsAsync(bob.user.Id)).Single().Hidden);

            await Send(bob, channelId, "hi");
            Assert.False((await channels.GetChannelsAsync(ann.user.Id)).Single().Hidden);
        }

        [Fact]
        public async Task SentMessage_ReachesTheOtherMemberOverMqtt()
        {
            var ann = await SignUp("Ann");
            var bob = await SignUp("Bob");
            var channelId = await CreateChannel(ann, ann.user, bob.user);
            await Login(bob);
            await ChatClient.Current.Channels.GetChannelList(true);

            // What the app's PubSubService does with Bob's token and topic.
            using var mqtt = new MqttClientFactory().CreateMqttClient();
            mqtt.ApplicationMessageReceivedAsync += e =>
            {
                Messenger.Instance.Publish(new PubSubMessageReceivedMessage(this, e.ApplicationMessage.Topic, e.ApplicationMessage.ConvertPayloadToString()));
                return Task.CompletedTask;
            };
            await mqtt.ConnectAsync(new MqttClientOptionsBuilder().WithTcpServer("127.0.0.1", host.MqttPort).WithCredentials(bob.token, "").Build());
            await mqtt.SubscribeAsync("users/" + bob.user.Id);

            await Send(ann, channelId, "ping");

            var row = (await ChatClient.Current.Channels.GetChannelList(false)).Single();
            var sw = Stopwatch.StartNew();
            while (row.UnreadCount == 0 && sw.Elapsed < TimeSpan.FromSeconds(5))
                await Task.Delay(20);
            Assert.Equal((1, "Ann: ping"), (row.UnreadCount, row.TagLine));
            await mqtt.DisconnectAsync();
        }
    }
}
