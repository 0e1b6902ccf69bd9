extern alias standins;
using System;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Plugin.CurrentActivity;
using Plugin.Media;
using Plugin.Media.Abstractions;
using standins::Plugin.Badge;
using standins::Plugin.Connectivity;
using standins::Plugin.ExternalMaps;
using standins::Plugin.ExternalMaps.Abstractions;
using standins::Plugin.Messaging;
using standins::Plugin.Share;
using standins::Plugin.Share.Abstractions;
using Stormlion.PhotoBrowser;

namespace SolsaNo.Droid.Services
{
    /// <summary>
    /// The phone behind the device stand-ins that the shared code calls: dialogs, photos and the photo
    /// browser through their Android packages, the rest through Android's own services and intents.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class AndroidDevices : standins::Acr.UserDialogs.IUserDialogs, IConnectivity, IMessaging, IPhoneCallTask, ISmsTask, IEmailTask, IExternalMaps, IShare, IBadge,
        standins::Plugin.Media.Abstractions.IMedia, standins::Stormlion.PhotoBrowser.IPhotoBrowser
    {
        /// <summary>
        /// The application context serves system services and package queries; intents are started
        /// on the current activity instead.
        /// </summary>
        static Context ApplicationContext => Android.App.Application.Context;

        /// <summary>
        /// Makes this phone the device behind every stand-in, and its files folder the app's data folder.
        /// </summary>
        public void Install()
        {
            // Each line replaces one static entry point, so calls made before Install do not reach
            // this object.
            standins::Acr.UserDialogs.UserDialogs.Instance = this;
            CrossConnectivity.Current = this;
            CrossMessaging.Current = this;
            CrossExternalMaps.Current = this;
            CrossShare.Current = this;
            CrossBadge.Current = this;
            standins::Plugin.Media.CrossMedia.Current = this;
            standins::Stormlion.PhotoBrowser.PhotoBrowser.Presenter = this;
            // The app's private files folder.
            standins::Standins.DeviceStorage.DataPath = ApplicationContext.FilesDir.AbsolutePath;
        }

        /// <summary>
        /// Android has no app-icon count without a launcher library, so the count is kept here.
        /// </summary>
        public int Badge { get; private set; }

        /// <summary>
        /// Returns false when no installed app handles the intent. Any other exception reaches the
        /// caller.
        /// </summary>
        static bool Start(Intent intent)
        {
            try
            {
                CrossCurrentActivity.Current.Activity.StartActivity(intent);
                return true;
            }
            catch (ActivityNotFoundException)
            {
                return false;
            }
        }

        /// <summary>
        /// Only the title and message carry over to the package's alert config.
        /// </summary>
        public void Alert(standins::Acr.UserDialogs.AlertConfig config) =>
            UserDialogs.Instance.Alert(new AlertConfig { Title = config.Title, Message = config.Message });

        public Task AlertAsync(string message, string title = null) => UserDialogs.Instance.AlertAsync(message, title);

        /// <summary>
        /// Null button texts fall back to the package's defaults, and OnAction receives the user's
        /// choice.
        /// </summary>
        public void Confirm(standins::Acr.UserDialogs.ConfirmConfig config) =>
            UserDialogs.Instance.Confirm(new ConfirmConfig
            {
                Message = config.Message,
                OkText = config.OkText ?? ConfirmConfig.DefaultOkText,
                CancelText = config.CancelText ?? ConfirmConfig.DefaultCancelText,
                OnAction = config.OnAction
            });

        public Task<bool> ConfirmAsync(string message, string title, string okText, string cancelText) =>
            UserDialogs.Instance.ConfirmAsync(message, title, okText, cancelText);

        public async Task<standins::Acr.UserDialogs.PromptResult> PromptAsync(standins::Acr.UserDialogs.PromptConfig config)
        {
            var result = await UserDialogs.Instance.PromptAsync(new PromptConfig
            {
                Title = config.Title,
                Message = config.Message,
                Placeholder = config.Placeholder,
                OkText = config.OkText ?? PromptConfig.DefaultOkText,
                CancelText = config.CancelText ?? PromptConfig.DefaultCancelText
            });
            return new standins::Acr.UserDialogs.PromptResult(result.Ok, result.Text);
        }

        public void ActionSheet(standins::Acr.UserDialogs.ActionSheetConfig config)
        {
            var sheet = new ActionSheetConfig { Title = config.Title };
            foreach (var option in config.Options)
                sheet.Add(option.Text, option.Action);
            if (config.Cancel != null)
                sheet.SetCancel(config.Cancel.Text, config.Cancel.Action);
            UserDialogs.Instance.ActionSheet(sheet);
        }

        // A stand-in toast without a duration takes the package's default one.
        public IDisposable Toast(standins::Acr.UserDialogs.ToastConfig config) =>
            UserDialogs.Instance.Toast(new ToastConfig(config.Message)
            {
                Duration = config.Duration > TimeSpan.Zero ? config.Duration : ToastConfig.DefaultDuration,
                Action = config.Action == null ? null : new ToastAction { Text = config.Action.Text, Action = config.Action.Action }
            });

        public void ShowLoading() => UserDialogs.Instance.ShowLoading();

        public void HideLoading() => UserDialogs.Instance.HideLoading();

        public bool IsConnected
        {
            get
            {
                var manager = (ConnectivityManager)ApplicationContext.GetSystemService(Context.ConnectivityService);
                // From Android 6 on, the active network must report the Internet capability; older
                // versions use the active network's info. In both paths a missing network or a
                // null result counts as not connected.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                    return manager.GetNetworkCapabilities(manager.ActiveNetwork)?.HasCapability(NetCapability.Internet) == true;
                return manager.ActiveNetworkInfo?.IsConnected == true;
            }
        }

        /// <summary>
        /// All three messaging tasks are this same object.
        /// </summary>
        public IPhoneCallTask PhoneDialer => this;
        public ISmsTask SmsMessenger => this;
        public IEmailTask EmailMessenger => this;
        /// <summary>
        /// Calls and SMS both depend only on the device having the telephony feature.
        /// </summary>
        public bool CanMakePhoneCall => ApplicationContext.PackageManager.HasSystemFeature(PackageManager.FeatureTelephony);
        public bool CanSendSms => ApplicationContext.PackageManager.HasSystemFeature(PackageManager.FeatureTelephony);
        // Seen only through the manifest's <queries> entry for mailto: (Android 11 on).
        public bool CanSendEmail => new Intent(Intent.ActionSendto, Android.Net.Uri.Parse("mailto:")).ResolveActivity(ApplicationContext.PackageManager) != null;

        // The dialer opens with the number; the user places the call.
        public void MakePhoneCall(string number, string name = null) => Start(new Intent(Intent.ActionDial, Android.Net.Uri.FromParts("tel", number, null)));

        /// <summary>
        /// The smsto: address opens an SMS app addressed to the recipient, and sms_body prefills
        /// the text, which the user still sends.
        /// </summary>
        public void SendSms(string recipient, string message) =>
            Start(new Intent(Intent.ActionSendto, Android.Net.Uri.FromParts("smsto", recipient, null)).PutExtra("sms_body", message));

        /// <summary>
        /// SENDTO with mailto: offers only mail apps, and recipients and copies go in as arrays.
        /// For an HTML message the same text fills both the plain and the HTML extra.
        /// </summary>
        public void SendEmail(EmailMessage email)
        {
            var intent = new Intent(Intent.ActionSendto, Android.Net.Uri.Parse("mailto:"))
                .PutExtra(Intent.ExtraEmail, email.To.ToArray())
                .PutExtra(Intent.ExtraCc, email.Cc.ToArray())
                .PutExtra(Intent.ExtraSubject, email.Subject)
                .PutExtra(Intent.ExtraText, email.Message);
            if (email.IsHtml)
                intent.PutExtra(Intent.ExtraHtmlText, email.Message);
            Start(intent);
        }

        public Task<bool> NavigateTo(string name, string street, string city, string state, string zip, string country)
        {
            // Empty or null parts are dropped before joining; a street "A" and a city "B" alone
            // give "A, B". The geo:0,0?q= form asks the maps app to search for the encoded
            // address.
            var address = string.Join(", ", new[] { street, city, state, zip, country }.Where(s => !string.IsNullOrEmpty(s)));
            return Task.FromResult(Start(new Intent(Intent.ActionView, Android.Net.Uri.Parse("geo:0,0?q=" + Android.Net.Uri.Encode(address)))));
        }

        public Task<bool> Share(ShareMessage message)
        {
            // Only the message text is sent, as plain text, through a chooser without a title.
            // True means the chooser started, not that anything was shared.
            var intent = new Intent(Intent.ActionSend).SetType("text/plain").PutExtra(Intent.ExtraText, message.Text);
            return Task.FromResult(Start(Intent.CreateChooser(intent, (string)null)));
        }

        /// <summary>
        /// True means some app accepted the view intent for the URL.
        /// </summary>
        public Task<bool> OpenBrowser(string url) => Task.FromResult(Start(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url))));

        /// <summary>
        /// True when the clipboard service can be obtained.
        /// </summary>
        public bool SupportsClipboard => ApplicationContext.GetSystemService(Context.ClipboardService) != null;

        /// <summary>
        /// Stores the text as a plain clip with an empty label and always reports true.
        /// </summary>
        public Task<bool> SetClipboardText(string text)
        {
            ((ClipboardManager)ApplicationContext.GetSystemService(Context.ClipboardService)).PrimaryClip = ClipData.NewPlainText("", text);
            return Task.FromResult(true);
        }

        public void SetBadge(int badgeNumber) => Badge = badgeNumber;

        /// <summary>
        /// Picks through the package and converts the result with Picked.
        /// </summary>
        public async Task<standins::Plugin.Media.Abstractions.MediaFile> PickPhotoAsync() => Picked(await CrossMedia.Current.PickPhotoAsync());

        // A phone without a camera takes no photo.
        public async Task<standins::Plugin.Media.Abstractions.MediaFile> TakePhotoAsync(standins::Plugin.Media.Abstractions.StoreCameraMediaOptions options) =>
            CrossMedia.Current.IsCameraAvailable ? Picked(await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions())) : null;

        /// <summary>
        /// Keeps only the file's path, and a cancelled pick (null) stays null.
        /// </summary>
        static standins::Plugin.Media.Abstractions.MediaFile Picked(MediaFile file) =>
            file == null ? null : new standins::Plugin.Media.Abstractions.MediaFile(file.Path);

        /// <summary>
        /// Copies each photo's title and URL, and the start index, into the package's browser, then
        /// shows it.
        /// </summary>
        public void Show(standins::Stormlion.PhotoBrowser.PhotoBrowser photoBrowser) =>
            new PhotoBrowser
            {
                Photos = photoBrowser.Photos.Select(p => new Photo { Title = p.Title, URL = p.URL }).ToList(),
                StartIndex = photoBrowser.StartIndex
            }.Show();
    }
}
