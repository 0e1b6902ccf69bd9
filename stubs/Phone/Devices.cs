// Part of the phone stand-in: the device features the plugin stand-ins reach (dialogs, network, dialer, SMS, e-mail,
// maps, share, badge, photo picks and the photo browser). What the phone would show or do is printed; answers come from the user.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Plugin.Badge;
using Plugin.Connectivity;
using Plugin.ExternalMaps;
using Plugin.ExternalMaps.Abstractions;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Messaging;
using Plugin.Share;
using Plugin.Share.Abstractions;
using Stormlion.PhotoBrowser;

namespace SolsaNo.Phone
{
    public class Devices : IUserDialogs, IConnectivity, IMessaging, IPhoneCallTask, ISmsTask, IEmailTask, IExternalMaps, IShare, IBadge, IMedia, IPhotoBrowser
    {
        readonly Phone phone;
        readonly Queue<string> photos = new Queue<string>();

        public Devices(Phone phone)
        {
            this.phone = phone;
            phone.Commands["photo"] = path => { lock (photos) photos.Enqueue(path); };
        }

        /// <summary>
        /// Makes this phone the device behind every plugin stand-in.
        /// </summary>
        public void Install()
        {
            UserDialogs.Instance = this;
            CrossConnectivity.Current = this;
            CrossMessaging.Current = this;
            CrossExternalMaps.Current = this;
            CrossShare.Current = this;
            CrossBadge.Current = this;
            CrossMedia.Current = this;
            PhotoBrowser.Presenter = this;
        }

        public int Badge { get; private set; }
        public string Clipboard { get; private set; }

        Task<T> Ask<T>(string text, Func<string, T> answer)
        {
            var result = new TaskCompletionSource<T>();
            phone.Dialogs.Show(text, a => result.TrySetResult(answer(a)));
            return result.Task;
        }

        public void Alert(AlertConfig config) => Ask(Dialogs.Describe(config.Title, config.Message, "OK"), a => a);

        public Task AlertAsync(string message, string title = null) => Ask(Dialogs.Describe(title, message, "OK"), a => a);

        public void Confirm(ConfirmConfig config) =>
            Ask(Dialogs.Describe(null, config.Message, config.OkText ?? "OK", config.CancelText ?? "Cancel"), a => !Dialogs.Same(a, config.CancelText ?? "Cancel"))
                .ContinueWith(t => config.OnAction?.Invoke(t.Result), TaskScheduler.FromCurrentSynchronizationContext());

        public Task<bool> ConfirmAsync(string message, string title, string okText, string cancelText) =>
            Ask(Dialogs.Describe(title, message, okText ?? "OK", cancelText ?? "Cancel"), a => !Dialogs.Same(a, cancelText ?? "Cancel"));

        public Task<PromptResult> PromptAsync(PromptConfig config)
        {
            var cancel = config.CancelText ?? "Cancel";
            return Ask(Dialogs.Describe(config.Title, config.Message, config.OkText ?? "OK", cancel) + $" <{config.Placeholder}>",
                a => Dialogs.Same(a, cancel) ? new PromptResult(false, null) : new PromptResult(true, a));
        }

        public void ActionSheet(ActionSheetConfig config)
        {
            var options = config.Options.ToList();
            if (config.Cancel != null)
                options.Add(config.Cancel);
            Ask(Dialogs.Describe(config.Title, null, options.Select(o => o.Text).ToArray()), a => options.FirstOrDefault(o => Dialogs.Same(a, o.Text)))
                .ContinueWith(t => t.Result?.Action?.Invoke(), TaskScheduler.FromCurrentSynchronizationContext());
        }

        public IDisposable Toast(ToastConfig config)
        {
            phone.Print($"[toast] {config.Message}" + (config.Action == null ? "" : $" [{config.Action.Text}]"));
            // "toast" taps the action button of the last toast that has one.
            if (config.Action != null)
                phone.Commands["toast"] = _ => config.Action.Action?.Invoke();
            // Disposing this handle does nothing, so the toast is not hidden and its "toast"
            // command stays set. In Acr.UserDialogs, disposing the returned handle dismisses the
            // toast.
            return new Dismiss();
        }

        public void ShowLoading() => phone.Print("[loading]");

        public void HideLoading() => phone.Print("[loading done]");

        /// <summary>
        /// Always reports a connection, unlike the Connectivity plugin, whose IsConnected follows
        /// the device's actual network state.
        /// </summary>
        public bool IsConnected => true;

        public IPhoneCallTask PhoneDialer => this;
        public ISmsTask SmsMessenger => this;
        public IEmailTask EmailMessenger => this;
        /// <summary>
        /// Calls, SMS and e-mail are always reported as available here, whereas the Messaging
        /// plugin answers from what the device can actually do.
        /// </summary>
        public bool CanMakePhoneCall => true;
        public bool CanSendSms => true;
        public bool CanSendEmail => true;

        public void MakePhoneCall(string number, string name = null) => phone.Print($"[dial] {number}" + (name == null ? "" : $" ({name})"));

        public void SendSms(string recipient, string message) => phone.Print($"[sms] {recipient}: {message}");

        public void SendEmail(EmailMessage email) =>
            phone.Print($"[email] to {string.Join(", ", email.To)}" + (email.Cc.Count == 0 ? "" : $" cc {string.Join(", ", email.Cc)}") + $": {email.Subject} | {email.Message}");

        public Task<bool> NavigateTo(string name, string street, string city, string state, string zip, string country)
        {
            phone.Print($"[map] {name}: {string.Join(", ", new[] { street, city, state, zip, country }.Where(s => !string.IsNullOrEmpty(s)))}");
            // Always reports success after printing; no maps app is opened, unlike the
            // ExternalMaps plugin, which hands the address to the device's map application.
            return Task.FromResult(true);
        }

        public Task<bool> Share(ShareMessage message)
        {
            phone.Print($"[share] {message.Text}");
            // Share and OpenBrowser only print and always return true, whereas the Share plugin
            // opens the system share sheet or a browser.
            return Task.FromResult(true);
        }

        public Task<bool> OpenBrowser(string url)
        {
            phone.Print($"[browser] {url}");
            return Task.FromResult(true);
        }

        public bool SupportsClipboard => true;

        public Task<bool> SetClipboardText(string text)
        {
            Clipboard = text;
            phone.Print($"[clipboard] {text}");
            return Task.FromResult(true);
        }

        public void SetBadge(int badgeNumber)
        {
            Badge = badgeNumber;
            phone.Print($"[badge] {badgeNumber}");
        }

        /// <summary>
        /// The next photo given with "photo PATH"; nothing picked when none was given.
        /// </summary>
        public Task<MediaFile> PickPhotoAsync()
        {
            lock (photos)
            {
                var path = photos.Count > 0 ? photos.Dequeue() : null;
                phone.Print(path == null ? "[photos] nothing picked" : $"[photos] picked {path}");
                return Task.FromResult(path == null ? null : new MediaFile(path));
            }
        }

        /// <summary>
        /// The camera takes the next photo given with "photo PATH".
        /// </summary>
        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options) => PickPhotoAsync();

        public void Show(PhotoBrowser photoBrowser) =>
            phone.Print($"[photo browser] {string.Join(", ", photoBrowser.Photos.Select((p, i) => (i == photoBrowser.StartIndex ? "*" : "") + p.URL))}");

        class Dismiss : IDisposable
        {
            public void Dispose() { }
        }
    }
}
