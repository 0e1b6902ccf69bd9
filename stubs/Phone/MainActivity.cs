// Part of the phone stand-in: MainActivity's part — the platform services, the app built from the launch arguments,
// the screen size, start, and the intents and links that reach a running app.
using System;
using System.Linq;
using System.Web;
using BranchXamarinSDK;
using FreshMvvm;
using Rg.Plugins.Popup.Services;
using SolsaNo.Messages;
using SolsaNo.Services;
using SolsaNo.Services.Interfaces;
using WelraLia.Core.Services.Interfaces;
using Xamarin.Forms;

namespace SolsaNo.Phone
{
    public class MainActivity
    {
        public Phone Phone { get; }
        public Devices Devices { get; }
        public App App { get; private set; }

        MainActivity(Phone phone)
        {
            Phone = phone;
            Devices = new Devices(phone);
        }

        /// <summary>
        /// Starts the app as the phone's launcher does: <paramref name="dataPath"/> is the phone's storage (a new folder is a
        /// fresh install), <paramref name="server"/> where *.solsano.example requests go.
        /// </summary>
        public static MainActivity Start(string dataPath, Uri server, string uri = null, string chatChannelId = null)
        {
            Standins.DeviceStorage.DataPath = dataPath;
            var activity = new MainActivity(new Phone());
            activity.Devices.Install();
            activity.Phone.Popups = () => PopupNavigation.PopupStack.Cast<Page>().ToList();
            activity.Phone.PopPopup = () => PopupNavigation.PopAsync();
            activity.RegisterPlatformServices(server);

            var app = new App(uri, chatChannelId);
            app.ScreenHeightPixels = 1280;
            app.ScreenWidthPixels = 720;
            app.ScreenDensity = 2;
            activity.App = app;
            activity.Phone.App = app;
            // The chat tab's badge, as the Android tab bar takes it.
            Services.Messenger.Instance.Subscribe<UnreadCountUpdatedMessage>(m => activity.Phone.Print($"[chat tab badge] {m.UnreadCount}"));
            activity.AddCommands();
            app.SendStart();
            activity.Phone.Settle();
            return activity;
        }

        void RegisterPlatformServices(Uri server)
        {
            var container = FreshIOC.Container;
            container.Register<INativeClientHandler>(new NativeClientHandler(server));
            container.Register<IFireAnalyticsService>(new FireAnalyticsService());
            container.Register<ISystemInformationService>(new SystemInformationService());
            container.Register<IDeviceInformationService>(new DeviceInformationService());
            container.Register<IMediaService>(new MediaService());
            container.Register<IImageEditorService>(new ImageEditorService());
            container.Register<ILocalContactService>(new LocalContactService());
            container.Register<IKeyboardService>(new KeyboardService());
            var token = new FcmTokenService();
            var notifications = new CyroNo.Gui.Services.NotificationService();
            container.Register<IFcmTokenService>(token);
            container.Register<INotificationService>(notifications);
            DependencyService.RegisterSingleton<IFcmTokenService>(token);
            DependencyService.RegisterSingleton<INotificationService>(notifications);
        }

        void AddCommands()
        {
            // "intent channel ID" and "intent push TYPE CONTENT": what OnNewIntent takes from a tapped notification.
            Phone.Commands["intent"] = rest =>
            {
                var words = rest.Split(' ', 3);
                if (words[0] == "channel" && words.Length > 1)
                    App.ChatDeepLink(words[1]);
                else if (words[0] == "push" && words.Length > 1)
                {
                    int.TryParse(words[1], out var type);
                    Services.Messenger.Instance.Publish(new PushContentReceivedMessage(this, (PushType)type, words.Length > 2 ? words[2] : null));
                }
                else
                    Phone.Print("?? intent channel ID | intent push TYPE CONTENT");
            };
            // "open URI": the app's own scheme is an app link; a web link is a shared link Branch resolves into its keys.
            Phone.Commands["open"] = rest =>
            {
                var link = new Uri(rest);
                if (link.Scheme == Uri.UriSchemeHttp || link.Scheme == Uri.UriSchemeHttps)
                {
                    var buo = new BranchUniversalObject();
                    var query = HttpUtility.ParseQueryString(link.Query);
                    foreach (var key in query.AllKeys.Where(k => k != null))
                        buo.metadata[key] = query[key];
                    // A link whose data Branch cannot read reaches the app as a session error.
                    if (buo.metadata.Count == 0)
                        App.SessionRequestError(new BranchError());
                    else
                        App.InitSessionComplete(buo, new BranchLinkProperties());
                }
                else
                    App.SendOnAppLinkRequestReceived(link);
            };
        }
    }
}
