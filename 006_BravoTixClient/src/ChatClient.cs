/*
 * Holds one process-wide chat session in the static Current, which Init builds for a user and
 * rebuilds when the user changes. Start subscribes to pub/sub, registers the user with the server
 * and only then sets IsInit. A device token supplied earlier is parked in static fields and
 * registered at the end of Start. Pushes from notification data (OnPushReceived) and from pub/sub
 * (OnPubSubMessage) are turned into PushData and passed to Channels.HandlePush, and the unread
 * total computed there is forwarded to the notification service.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using BravoTix.Client.Apis;
using BravoTix.Client.Chat;
using BravoTix.Common;
using BravoTix.Common.Models;
using DevicePlatform = JalneRo.Dtos.DevicePlatform;
using Newtonsoft.Json;
using TinyMessenger;
using WelraLia.Core.Helpers;
using WelraLia.Core.Messages;
using WelraLia.Core.Services.Interfaces;

namespace BravoTix.Client
{
    /// <summary>
    /// The chat session of one user: the REST services, the channels and the pushes that reach them.
    /// </summary>
    public class ChatClient : ObservableObject
    {
        /// <summary>
        /// Guards initTask and Current, so concurrent Init calls share a single Start.
        /// </summary>
        static readonly object initLock = new object();
        static Task initTask;
        /// <summary>
        /// Only the latest token given before initialization is kept; each new call overwrites the
        /// previous one.
        /// </summary>
        static string pendingToken;
        static DevicePlatform pendingPlatform;

        public static bool IsInit { get; private set; }

        public static ChatClient Current { get; private set; }

        public static IExceptionReporter ExceptionReporter { get; private set; }

        int _unreadCount;
        TinyMessageSubscriptionToken pubSubToken;

        public User User { get; private set; }

        public Guid AppId { get; private set; }

        /// <summary>
        /// Local time minus server time, set from the "Time" header of each response.
        /// </summary>
        public TimeSpan ServerTimeOffset { get; set; }

        public ChannelService Channels { get; private set; }

        public int UnreadCount
        {
            get => _unreadCount;
            internal set
            {
                // The value is forwarded to the notification service only when SetProperty reports
                // a change.
                if (SetProperty(ref _unreadCount, value))
                {
                    NotificationService?.UreadCountUpdated(value);
                }
            }
        }

        internal ApiService Api { get; private set; }

        internal RealTimeApiService RealTime { get; private set; }

        internal ResourceApiService Resources { get; private set; }

        internal INotificationService NotificationService { get; private set; }

        ChatClient(HttpMessageHandler handler, Guid appId, string authToken, User user, Uri chatUrl, Uri realTimeUrl, Uri resourceUrl, INotificationService notificationService)
        {
            User = user;
            AppId = appId;
            NotificationService = notificationService;
            Api = new ApiService(handler, chatUrl, authToken);
            RealTime = new RealTimeApiService(handler, realTimeUrl, authToken);
            Resources = new ResourceApiService(handler, resourceUrl, authToken);
            Channels = new ChannelService(this);
        }

        /// <summary>
        /// A later call for the same user waits for the first one; another user starts a new session.
        /// </summary>
        public static async Task Init(HttpMessageHandler handler, Guid appId, string authToken, User user, Uri chatUrl, Uri realTimeUrl, Uri resourceUrl, DevicePlatform platform, IExceptionReporter exceptionReporter, INotificationService notificationService)
        {
            Task task;
            lock (initLock)
            {
                // A new session starts when none exists, the last Start faulted, or the user
                // differs; a Start still running for the same user is awaited again rather than
                // restarted.
                if (initTask == null || initTask.IsFaulted || Current.User.Id != user.Id)
                {
                    IsInit = false;
                    ExceptionReporter = exceptionReporter;
                    // The old session's pub/sub subscription is dropped, so its ChannelService
                    // stops receiving pushes.
                    Current?.pubSubToken?.Dispose();
                    Current = new ChatClient(handler, appId, authToken, user, chatUrl, realTimeUrl, resourceUrl, notificationService);
                    initTask = Current.Start();
                }
                task = initTask;
            }
            // Awaited outside the lock. A failure reaches every caller sharing this task, and
            // because the task is then faulted, the next Init starts over.
            await task;
        }

        async Task Start()
        {
            pubSubToken = Messenger.Instance.Subscribe<PubSubMessageReceivedMessage>(OnPubSubMessage);
            await Api.UsersApi.CreateOrUpdateUserAsync(User);
            // If CreateOrUpdateUserAsync throws, IsInit stays false, the task faults and any
            // parked token stays pending.
            IsInit = true;

            if (pendingToken != null)
            {
                // Once IsInit is true, later tokens skip the pending fields and are registered
                // directly.
                var token = pendingToken;
                pendingToken = null;
                await SetDeviceTokenAsync(token, pendingPlatform);
            }
        }

        /// <summary>
        /// Before Init the token is kept and registered when Init ends.
        /// </summary>
        public static async Task SetDeviceTokenAsync(string token, DevicePlatform platform)
        {
            // This also holds while a new user's session is starting, so a token given then waits
            // for that session.
            if (!IsInit)
            {
                pendingToken = token;
                pendingPlatform = platform;
                return;
            }

            await Current.RealTime.RealTimeApi.AddRegistrationToken(Current.User.Id, token, platform, Current.AppId);
        }

        /// <summary>
        /// Data of a push notification, keyed by PushData's names; Message is JSON.
        /// </summary>
        public async Task OnPushReceived(IDictionary<string, string> data)
        {
            data.TryGetValue(nameof(PushData.Type), out var type);
            data.TryGetValue(nameof(PushData.ChannelId), out var channelId);
            data.TryGetValue(nameof(PushData.Message), out var message);
            data.TryGetValue(nameof(PushData.Complete), out var complete);

            // Missing or bad values become a null Type that HandlePush ignores, Guid.Empty for the
            // channel, no message, and Complete false unless the text parses as true, for example
            // "True".
            var push = new PushData
            {
                BravoTix = true,
                Type = type,
                ChannelId = Guid.TryParse(channelId, out var id) ? id : Guid.Empty,
                Message = string.IsNullOrEmpty(message) ? null : JsonConvert.DeserializeObject<Message>(message),
                Complete = bool.TryParse(complete, out var isComplete) && isComplete
            };

            await Channels.HandlePush(push);
        }

        /// <summary>
        /// Declared async void because the messenger calls it as a handler; since nothing awaits
        /// it, every error, including JSON errors, is caught and reported here.
        /// </summary>
        async void OnPubSubMessage(PubSubMessageReceivedMessage message)
        {
            try
            {
                var push = JsonConvert.DeserializeObject<PushData>(message.Payload);
                // Payloads that deserialize to null, or that are not marked BravoTix, are ignored.
                if (push?.BravoTix == true)
                {
                    await Channels.HandlePush(push);
                }
            }
            catch (Exception ex)
            {
                ExceptionReporter?.Report(ex);
            }
        }
    }
}
