using System.Collections.Generic;
using Android.App;
using Android.Content;
using AndroidX.Core.App;
using CyroNo.Gui.PageModels;
using Firebase.Messaging;
using FreshMvvm;
using Newtonsoft.Json;
using SolsaNo.Services.Interfaces;
using WelraLia.Core.Chat.Android.Firebase;

namespace SolsaNo.Droid.Services
{
    /// <summary>
    /// Receives the app's pushes: chat ones through the chat library, which calls NotificationBuilder
    /// to post them, and content ones (PushType, Content) to the app's IPushService while it runs.
    /// </summary>
    [Service(Exported = false)]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class ChatMessagingService : MyFirebaseMessagingService
    {
        const string ChatChannel = "chat";

        public override void OnMessageReceived(RemoteMessage remoteMessage)
        {
            base.OnMessageReceived(remoteMessage);

            if (!remoteMessage.Data.ContainsKey("BravoTix") && FreshIOC.Container.CanResolve<IPushService>())
                FreshIOC.Container.Resolve<IPushService>().PushReceived(remoteMessage.Data);
        }

        /// <summary>
        /// Tag "chat" and the channel id's hash, as NotificationService clears it; a tap opens
        /// MainActivity with the ChannelId extra. The conversation on screen gets none.
        /// </summary>
        public override void NotificationBuilder(Context context, IDictionary<string, string> data)
        {
            var message = JsonConvert.DeserializeObject<JalneRo.Dtos.Message>(data["Message"]);
            if (ChatConversationNewPageModel.CurrentChannelId == message.ChannelId)
                return;

            var notification = JsonConvert.DeserializeObject<JalneRo.Dtos.NotificationDto>(data["Notification"]);
            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.O)
            {
                var manager = (NotificationManager)context.GetSystemService(Context.NotificationService);
                manager.CreateNotificationChannel(new NotificationChannel(ChatChannel, "Chat", NotificationImportance.High));
            }

            var id = message.ChannelId.GetHashCode();
            var intent = new Intent(context, typeof(MainActivity));
            intent.PutExtra("ChannelId", message.ChannelId.ToString());
            var pendingIntent = PendingIntent.GetActivity(context, id, intent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);

            var builder = new NotificationCompat.Builder(context, ChatChannel)
                .SetSmallIcon(Resource.Mipmap.ic_launcher)
                .SetContentTitle(notification.Title)
                .SetContentText(notification.Body)
                .SetAutoCancel(true)
                .SetContentIntent(pendingIntent);
            NotificationManagerCompat.From(context).Notify(ChatChannel, id, builder.Build());
        }
    }
}
