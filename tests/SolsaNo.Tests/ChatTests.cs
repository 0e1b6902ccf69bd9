using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BravoTix.Client;
using BravoTix.Common.Models;
using JalneRo.Dtos;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SkiaSharp;
using SolsaNo.Server;
using WelraLia.Core.Services.Interfaces;
using Xunit;
using Message = BravoTix.Common.Models.Message;
using User = BravoTix.Common.Models.User;

namespace SolsaNo.Tests
{
    /// <summary>
    /// Mia, signed in on the phone with chat on, has a conversation with Ann (one unread) and an empty one with Carl;
    /// Bob is one of her contacts.
    /// </summary>
    public class ChatTests : IAsyncLifetime, INotificationService
    {
        readonly Guid me = Guid.NewGuid(), ann = Guid.NewGuid(), bob = Guid.NewGuid(), carl = Guid.NewGuid();
        readonly Guid annChannel = Guid.NewGuid(), carlChannel = Guid.NewGuid();
        readonly string data = PhoneRun.NewDataDir();
        readonly List<Guid> notified = new List<Guid>();
        ServerHost server;

        public async Task InitializeAsync()
        {
            object Person(Guid id, string first, string last) => new { Id = id, LoginEmail = first + "@example.com", Password = "secret", FirstName = first, LastName = last };
            object Member(Guid id, int unread) => new { Id = Guid.NewGuid(), UserId = id, UnreadCount = unread, Hidden = false };
            var sent = new DateTimeOffset(2024, 1, 2, 3, 4, 5, TimeSpan.Zero);
            var seed = Path.GetTempFileName();
            File.WriteAllText(seed, JsonConvert.SerializeObject(new
            {
                users = new[] { Person(me, "Mia", "Moss"), Person(ann, "Ann", "Lee"), Person(bob, "Bob", "Ray"), Person(carl, "Carl", "Cole") },
                chatUsers = new[] { Person(ann, "Ann", "Lee"), Person(bob, "Bob", "Ray"), Person(carl, "Carl", "Cole") },
                contacts = new[] { new { Id = Guid.NewGuid(), OwnerId = me, UserId = bob, FirstName = "Bob", LastName = "Ray" } },
                channels = new object[]
                {
                    new { Id = annChannel, MemberKey = annChannel.ToByteArray(), Members = new[] { Member(me, 1), Member(ann, 0) }, LastMessageSenderId = ann, LastMessageText = "Hi Mia", LastMessageDate = sent },
                    new { Id = carlChannel, MemberKey = carlChannel.ToByteArray(), Members = new[] { Member(me, 0), Member(carl, 0) }, LastMessageSenderId = Guid.Empty },
                },
                messages = new[] { new { Id = Guid.NewGuid(), ChannelId = annChannel, SenderId = ann, Text = "Hi Mia", Date = sent, MessageType = 0 } },
            }));
            // The app always dials the broker on 1883.
            server = await ServerHost.StartAsync("http://127.0.0.1:0", seed, 1883);

            // Mia's phone: signed in, chat switched on.
            Directory.CreateDirectory(data);
            File.WriteAllText(Path.Combine(data, "settings.json"), new JObject
            {
                ["ChatEnabled"] = true,
                ["TutorialShown"] = true,
                ["AuthToken"] = Token(me),
                ["CurrentUser"] = JsonConvert.SerializeObject(new { Id = me, LoginEmail = "mia@example.com", FirstName = "Mia", LastName = "Moss", HasLoggedIn = true }),
            }.ToString());
        }

        public async Task DisposeAsync() => await server.DisposeAsync();

        string Token(Guid user)
        {
            lock (server.Store.Lock)
                return server.Store.IssueToken(user);
        }

        async Task Send(Guid sender, string text)
        {
            using var http = new HttpClient();
            http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Token(sender));
            var body = JsonConvert.SerializeObject(new { MessageId = Guid.NewGuid(), SenderId = sender, ChannelId = annChannel, Text = text, MessageType = 0 });
            (await http.PostAsync(server.Url + "/api/messages", new StringContent(body, Encoding.UTF8, "application/json"))).EnsureSuccessStatusCode();
        }

        static bool Until(Func<bool> condition)
        {
            var sw = Stopwatch.StartNew();
            while (!condition() && sw.Elapsed < TimeSpan.FromSeconds(20))
                Thread.Sleep(50);
            return condition();
        }

        bool Stored(string collection, Func<JObject, bool> match) => Until(() =>
        {
            lock (server.Store.Lock)
                return server.Store[collection].Any(match);
        });

        static string LastScreen(string text) => text.Substring(text.LastIndexOf("== "));

        [Fact]
        public void ChatTab_ListsChannelsNewestFirst_SearchAndHide()
        {
            using var phone = new LivePhone(server.Url, data);

            var list = LastScreen(phone.Do("tab 5", "No messages sent yet"));
            Assert.Matches(@"1\. Ann Lee \[Hide\]\n\s+Ann: Hi Mia\n.+\n\s+1\n\s+2\. Carl Cole \[Hide\]\n\s+No messages sent yet", list);

            var found = LastScreen(phone.Do("type Search car", "<search: car>"));
            Assert.Contains("Carl Cole", found);
            Assert.DoesNotContain("Ann Lee", found);

            phone.Do("tap Hide", "<search: car>");
            Assert.True(Stored("channels", c => (Guid)c["Id"] == carlChannel && (bool)c["Members"][0]["Hidden"]));
            Assert.DoesNotContain("Carl Cole", LastScreen(phone.Do("show", "<search: car>")));
        }

        [Fact]
        public void Conversation_SendsTextAndPhoto_CopiesAndKeepsTheDraft()
        {
            var photo = Path.Combine(data, "photo.png");
            using (var bitmap = new SKBitmap(40, 30))
                File.WriteAllBytes(photo, SKImage.FromBitmap(bitmap).Encode(SKEncodedImageFormat.Png, 100).ToArray());
            using var phone = new LivePhone(server.Url, data);
            phone.Do("tab 5", "Ann Lee");
            var conversation = phone.Do("item 1", "ChatConversationNewPage \"Ann\"");
            Assert.Contains("Hi Mia", conversation);
            Assert.DoesNotContain("[toolbar] Close", conversation);

            phone.Do("type Message Hello Ann", "<Message: Hello Ann>");
            phone.Do("tap Send", "<Message: >");
            Assert.True(Stored("messages", m => (string)m["Text"] == "Hello Ann" && (Guid)m["SenderId"] == me));

            phone.Do("photo " + photo, "ChatConversationNewPage");
            phone.Do("tap Photo", "[Remove]");
            phone.Do("tap Send", "(tappable)");
            Assert.True(Stored("messages", m => (string)m["ImageAspectRatio"] == "40:30" && ((string)m["ImageUrl"]).StartsWith(server.Url + "/images/")));
            phone.Do("tap (tappable)", "[photo browser] *" + server.Url + "/images/");

            phone.Do("tap Copy", "!! Hi Mia [Copy] [Cancel]");
            phone.Do("answer Copy", "[clipboard] Hi Mia");

            phone.Do("type Message see you", "<Message: see you>");
            Thread.Sleep(1500); // the draft is backed up each second
            phone.Do("back", "ChatConversationListPage");
            phone.Do("item 1", "<Message: see you>");
        }

        [Fact]
        public void NewConversation_WithAContact_OpensIt()
        {
            using var phone = new LivePhone(server.Url, data);
            phone.Do("tab 5", "Ann Lee");
            phone.Do("tap New", "1. Bob Ray");
            phone.Do("item 1", "(switch on)");
            phone.Do("tap Create", "ChatConversationNewPage \"Bob\"");

            Assert.True(Stored("channels", c => c["Members"].Select(m => (Guid)m["UserId"]).OrderBy(x => x).SequenceEqual(new[] { me, bob }.OrderBy(x => x))));
            Assert.Contains("No messages sent yet", phone.Do("tap Close", "Bob Ray"));
        }

        [Fact]
        public async Task Realtime_MessagesArriveWithoutRefresh_CountedUntilRead()
        {
            using var phone = new LivePhone(server.Url, data);
            phone.Do("tab 5", "Ann Lee");
            // The phone's broker link comes up beside the list.
            Assert.True(Until(() => IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections().Any(c => c.LocalEndPoint.Port == 1883 && c.State == TcpState.Established)));
            Thread.Sleep(300);

            await Send(ann, "Are you there?");
            Assert.Contains("[chat tab badge] 2", phone.Do("show", "[toast] Ann Lee: Are you there?"));
            phone.Do("show", "Ann: Are you there?");

            Assert.Contains("[chat tab badge] 0", phone.Do("item 1", "ChatConversationNewPage \"Ann\""));
            await Send(ann, "Still here");
            phone.Do("show", "Still here");
            Assert.True(Stored("channels", c => (Guid)c["Id"] == annChannel && (int)c["Members"][0]["UnreadCount"] == 0));
        }

        [Fact]
        public void ChannelLinks_ColdAndWarm_OpenTheConversation()
        {
            using var phone = new LivePhone(server.Url, data, "--channel", annChannel.ToString());
            phone.Do("show", "ChatConversationNewPage \"Ann\"");
            phone.Do("back", "ChatConversationListPage");
            phone.Do("tab 1", "OilHomePage");

            phone.Do("intent channel " + annChannel, "ChatConversationNewPage \"Ann\"");
        }

        [Fact]
        public void PushToken_RegisteredForTheUser()
        {
            using var phone = new LivePhone(server.Url, data);
            phone.Do("show", "HomePage");

            var token = File.ReadAllText(Path.Combine(data, "push-token"));
            Assert.True(Stored("deviceTokens", t => (string)t["Token"] == token && (Guid)t["UserId"] == me && (string)t["Platform"] == "Android"));
        }

        [Fact]
        public async Task PushWithoutPubSub_CountsUnreadAndNotifies_ClearUnreadClears()
        {
            var url = new Uri(server.Url);
            await ChatClient.Init(new HttpClientHandler(), Guid.Empty, Token(me), new User { Id = me, FirstName = "Mia" }, url, url, url, DevicePlatform.Android, null, this);
            var row = (await ChatClient.Current.Channels.GetChannelList(true)).Single(x => x.Id == annChannel);

            // The data of a push notification, as Firebase hands it over.
            var message = new Message { Id = Guid.NewGuid(), ChannelId = annChannel, SenderId = ann, Text = "push", Date = DateTimeOffset.UtcNow };
            await ChatClient.Current.OnPushReceived(new Dictionary<string, string>
            {
                ["BravoTix"] = "True", ["Type"] = "ChatToMe", ["ChannelId"] = annChannel.ToString(), ["Message"] = JsonConvert.SerializeObject(message), ["Complete"] = "True",
            });
            Assert.Equal((2, 2, "Ann: push"), (row.UnreadCount, ChatClient.Current.UnreadCount, row.TagLine));
            Assert.Equal(new[] { annChannel }, notified);

            await ChatClient.Current.OnPushReceived(new Dictionary<string, string> { ["BravoTix"] = "True", ["Type"] = "ChatClearUnread", ["ChannelId"] = annChannel.ToString() });
            Assert.Equal(0, ChatClient.Current.UnreadCount);
        }

        [Fact]
        public async Task DeviceToken_BelongsToTheLastUserWhoRegisteredIt()
        {
            using var http = new HttpClient();
            foreach (var user in new[] { ann, bob })
            {
                http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Token(user));
                (await http.PostAsync($"{server.Url}/api/users/{user}/DeviceTokens?userId={user}&token=t1&platform=Android&appId={Guid.Empty}", null)).EnsureSuccessStatusCode();
            }

            lock (server.Store.Lock)
                Assert.Equal(bob, (Guid)server.Store["deviceTokens"].Single(t => (string)t["Token"] == "t1")["UserId"]);
        }

        public void ClearNotifications(Guid channelId) { }

        public void ShowChatNotification(Guid channelId, string title, string body, string thumbnail, string tag) => notified.Add(channelId);

        public void UreadCountUpdated(int unreadCount) { }

        /// <summary>
        /// The phone fed a line at a time, for steps that wait on the network: Do repeats "show" until what the
        /// phone printed since the last step holds the expected text.
        /// </summary>
        sealed class LivePhone : IDisposable
        {
            readonly Process process;
            readonly StringBuilder output = new StringBuilder();
            // Each command prints one screen; the first comes unasked.
            int seen, sent = 1, screens;

            public LivePhone(string serverUrl, string dataDir, params string[] args)
            {
                var dir = AppContext.BaseDirectory;
                var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
                foreach (var arg in new[] { "exec", "--runtimeconfig", Path.Combine(dir, "SolsaNo.Tests.runtimeconfig.json"), "--depsfile",
                    Path.Combine(dir, "SolsaNo.Tests.deps.json"), Path.Combine(dir, "SolsaNo.Phone.dll"), "--data", dataDir }.Concat(args))
                    start.ArgumentList.Add(arg);
                start.Environment["SOLSANO_SERVER"] = serverUrl;
                process = Process.Start(start);
                process.OutputDataReceived += (s, e) =>
                {
                    lock (output)
                    {
                        output.AppendLine(e.Data);
                        if (e.Data?.StartsWith("== ") == true)
                            screens++;
                    }
                };
                process.BeginOutputReadLine();
            }

            void Send(string line)
            {
                sent++;
                process.StandardInput.WriteLine(line);
            }

            public string Do(string line, string expected)
            {
                Send(line);
                var sw = Stopwatch.StartNew();
                while (sw.Elapsed < TimeSpan.FromSeconds(30))
                {
                    Thread.Sleep(100);
                    lock (output)
                    {
                        var text = output.ToString(seen, output.Length - seen);
                        if (text.Contains(expected))
                        {
                            seen = output.Length;
                            return text;
                        }
                        if (screens >= sent)
                            Send("show");
                    }
                }
                lock (output)
                    throw new Xunit.Sdk.XunitException($"after \"{line}\" the phone never showed \"{expected}\":\n{output}");
            }

            public void Dispose()
            {
                process.StandardInput.WriteLine("quit");
                if (!process.WaitForExit(10000))
                    process.Kill(true);
            }
        }
    }
}
