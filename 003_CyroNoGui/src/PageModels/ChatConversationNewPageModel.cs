/*
 * Drives one open chat conversation: loading the channel, sending text or image messages, copying
 * message text and keeping a draft for each channel. Init starts the shared chat client if it is
 * not yet running, opens the channel from InitParams, builds the title, restores any saved draft
 * and starts a one-second backup timer. Appearing and disappearing reopen or close the channel
 * with the client, and the static CurrentChannelId is set only while the page is shown. Sending
 * clears the inputs at once and sends in the background, after which the stored draft is
 * overwritten with the emptied text.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using WelraLia.Core;
using WelraLia.Core.Helpers;
using WelraLia.Core.Messages;
using WelraLia.Core.Models;
using WelraLia.Core.Services.Interfaces;
using CyroNo.Gui.Helpers;
using CyroNo.Gui.Messges;
using Plugin.Connectivity;
using Plugin.Settings;
using System.Windows.Input;
using SkiaSharp;
using Stormlion.PhotoBrowser;
using BravoTix.Client;
using BravoTix.Client.ViewModels;
using JalneRo.Dtos;
using TinyMessenger;
using Xamarin.Forms;

namespace CyroNo.Gui.PageModels
{
    public class ChatConversationNewPageModel : BasePageModel
    {
        public const string ConversationKey = "Conversation";
        public const string IdKey = "Id";
        /// <summary>
        /// Null once a conversation page disappears; set again by Init and on later appearances.
        /// </summary>
        public static Guid? CurrentChannelId { get; private set; }

        public ChannelViewModel Channel
        {
            get => _channel;
            set
            {
                _channel = value;
                RaisePropertyChanged(nameof(Channel));
            }
        }


        PCLTimer _messageBackupTimer;
        /// <summary>
        /// Static, so only the most recently initialised conversation page handles long presses;
        /// Init disposes the previous subscription before making a new one.
        /// </summary>
        static TinyMessageSubscriptionToken longPressToken;
        TinyMessageSubscriptionToken _websocketConnectedMessage;
        private ChannelViewModel _channel;

        public User User { get; set; }

        public Command SendCommand { get; private set; }

        public ICommand SelectImageCommand => new Command(async () =>
        {
            var photo = await PhotoCaptureHelper.PickPhoto();

            if (photo != null)
            {
                OutgoingAttachment = photo;
            }
        });

        public ICommand ImageTapCommand => new Command<MessageViewModel>(mvm =>
        {
            // The browser pages through every image message in the channel, opening at the tapped
            // one; a message not in that list gives IndexOf a result of -1.
            var messages = Channel.Messages.Where(x => x.MessageType == BravoTix.Common.MessageType.Image).ToList();

            var index = messages.IndexOf(mvm);

            var browser = new PhotoBrowser
            {
                Photos = messages.Select(x => new Photo { Title = x.Text, URL = x.ImageUrl }).ToList(),
                StartIndex = index,
            };

            browser.Show();
        });

        object _outgoingAttachment;
        private string _title;

        public Command ChatClickedCommand
        {
            get
            {
                return new Command<MessageViewModel>((dcm) =>
                {
                    OnChatClicked(dcm);
                });
            }
        }

        public Command CloseCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await CoreMethods.PopPageModel(true);
                });
            }
        }

        public Command RemoveAttachmentCommand
        {
            get
            {
                return new Command(() =>
                {
                    OutgoingAttachment = null;
                });
            }
        }

        public bool SendEnabled
        {
            // Enabled by non-blank text or any attachment; both setters raise this property so the
            // send button follows them.
            get { return !string.IsNullOrWhiteSpace(OutGoingText) || OutgoingAttachment != null; }
        }

        public string OutGoingText
        {
            get
            {
                return _outgoingText;
            }
            set
            {
                _outgoingText = value;
                RaisePropertyChanged(nameof(OutGoingText));
                RaisePropertyChanged(nameof(SendEnabled));
            }
        }


        public object OutgoingAttachment
        {
            get => _outgoingAttachment;
            set
            {
                // Also raises OutGoingText, so bindings on the text refresh when an attachment is
                // picked or removed.
                _outgoingAttachment = value;
                RaisePropertyChanged(nameof(SendEnabled));
                RaisePropertyChanged(nameof(OutGoingText));
                RaisePropertyChanged(nameof(OutgoingAttachment));
            }
        }

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(nameof(Title));
            }
        }

        private void SendMessage()
        {
            // Offline sends stop here with an alert, keeping the typed text and the attachment.
            if (!CrossConnectivity.Current.IsConnected)
            {
                Acr.UserDialogs.UserDialogs.Instance.Alert("Please make sure you are connected to the internet and try again.",
                                                            "Chat Failed");
                return;
            }

            var messageText = OutGoingText.Trim();
            // Whitespace-only text with no attachment sends nothing; with an attachment, the
            // trimmed text goes along as its caption.
            if (messageText == string.Empty && OutgoingAttachment == null)
            {
                return;
            }

            // The attachment is captured and both inputs are cleared before the background send,
            // so the box empties at once and a second tap finds nothing to send.
            var attachedImage = OutgoingAttachment;
            OutGoingText = string.Empty;
            OutgoingAttachment = null;

            Task.Run(async () =>
            {
                if (attachedImage == null)
                {
                    await ChatClient.Current.Channels.Send(Channel, messageText);
                }
                else
                {
                    // Only a MediaFile attachment is sent; DecodeBounds reads the width and height
                    // from the file without decoding pixels, and they are sent with the file path.
                    if (attachedImage is Plugin.Media.Abstractions.MediaFile file)
                    {
                        var imageInfo = SKBitmap.DecodeBounds(file.Path);
                        ChatClient.Current.Channels.SendImageMessage(Channel, messageText, file.Path, imageInfo.Width, imageInfo.Height);
                    }

                }


                // Stores the current text, normally the empty string set above, so the sent text
                // does not come back as a draft.
                BackupMessage();
            });
        }

        private bool firstRun = true;
        private string _outgoingText = string.Empty;

        public ChatConversationNewPageModel()
        {
            SendCommand = new Command(() =>
            {
                SendMessage();
            });

            // Calls BackupMessage at a one-second interval; started by Init and ViewIsAppearing,
            // stopped by OnDissappearing.
            _messageBackupTimer = new PCLTimer(TimeSpan.FromSeconds(1), BackupMessage, false);
        }

        /// <summary>
        /// async void, so callers do not wait for the channel to open. initData must be an
        /// InitParams, because data is dereferenced without a check.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);

            User = ChatGui.Settings.GetUser.Invoke();

            var platform = DevicePlatform.Android;
            if (Device.RuntimePlatform == "iOS")
            {
                platform = DevicePlatform.iOS;
            }
            else if (Device.RuntimePlatform == "UWP")
            {
                platform = DevicePlatform.UWP;
            }

            // Initialises the shared client the same way the list page does, for when this page is
            // reached before that has happened.
            if (!ChatClient.IsInit)
            {
                var httpClientHandler =  ChatGui.Settings.HttpHandler ?? new HttpClientHandler();
                var appId =  ChatGui.Settings.AppId;
                var authToken = HLSettings.AuthToken;
                var user = new BravoTix.Common.Models.User
                {
                    Id = User.Id,
                    FirstName = User.FirstName,
                    LastName = User.LastName,
                    PictureUri = User.PictureUri
                };

                await ChatClient.Init(httpClientHandler, appId,
                    authToken, user,
                    new Uri(ChatGui.Settings.BravoTixUrl),
                    new Uri(ChatGui.Settings.RealTimeUrl),
                    new Uri(ChatGui.Settings.TochiResourceServer),
                    platform,
                    ChatGui.Settings.ExceptionReporter, DependencyService.Get<INotificationService>());
            }

            var data = initData as InitParams;

            // A Channel object takes precedence; otherwise ChannelId is used.
            if (data.Channel != null)
            {

                Channel = await ChatClient.Current.Channels.OpenChannel(data.Channel.Id);
            }
            else
            {
                Channel = await ChatClient.Current.Channels.OpenChannel(data.ChannelId);
            }

            CurrentChannelId = Channel.Id;

            // Set title based on channel members (!currentuser)
            Title = string.Join(", ", Channel.Members.Where(x => x.UserId != ChatClient.Current.User.Id).Select(x => x.User.FirstName));

            longPressToken?.Dispose();
            longPressToken = Messenger.Instance.Subscribe<MessageLongClickedMessage>((message) =>
            {
                // Long presses on messages from other channels are ignored.
                if (message.Message.ChannelId == Channel.Id)
                {
                    OnChatClicked(message.Message);
                }
            });

            // Load unsent message
            var unsentMessages = ChatSettings.UnsentMessages;
            // A saved draft for this channel is restored into the input.
            if (unsentMessages.ContainsKey(Channel.Id))
            {
                OutGoingText = unsentMessages[Channel.Id];
            }

            _messageBackupTimer.Start();
        }

        bool handlingChatClicked = false;
        private void OnChatClicked(MessageViewModel dcm)
        {
            // Messages with no text get no sheet, and the flag stops a second sheet while one is
            // open. Copy and Cancel both clear the flag, and the sheet title is at most the first
            // 50 characters.
            if (string.IsNullOrEmpty(dcm.Text)) return;
            if (handlingChatClicked) return;

            handlingChatClicked = true;

            var message = dcm;
            Acr.UserDialogs.UserDialogs.Instance.ActionSheet(new Acr.UserDialogs.ActionSheetConfig()
            {
                Title = message.Text.Substring(0, Math.Min(50, message.Text.Length)),
                Options =
                {
                    new Acr.UserDialogs.ActionSheetOption("Copy", async () =>
                    {
                        // Copying is skipped where the clipboard is unsupported, but the flag is
                        // still cleared.
                        if (Plugin.Share.CrossShare.Current.SupportsClipboard)
                        {
                            await Plugin.Share.CrossShare.Current.SetClipboardText(message.Text);
                        }

                        handlingChatClicked = false;
                    })
                },
                Cancel = new Acr.UserDialogs.ActionSheetOption("Cancel", () => { handlingChatClicked = false; })
            });
        }

        public async void OnAppearing()
        {
            // The first call returns early because Init opens the channel itself. Later
            // appearances mark the channel current again, reopen it with the client and fetch
            // messages newer than those already loaded.
            if (firstRun)
            {
                firstRun = false;
                return;
            }

            if (Channel != null)
            {
                CurrentChannelId = Channel.Id;

                ChatClient.Current.Channels.OpenChannel(Channel);

                await ChatClient.Current.Channels.LoadNewerMessages(Channel);
            }
        }

        /// <summary>
        /// Clears CurrentChannelId, stops draft backups and closes the channel with the client;
        /// ViewIsAppearing undoes all three.
        /// </summary>
        public void OnDissappearing()
        {
            CurrentChannelId = null;

            _messageBackupTimer.Stop();
            ChatClient.Current.Channels.CloseChannel(Channel);
        }

        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);
            OnAppearing();
            // Restarts the backups stopped by OnDissappearing; before Init has set Channel,
            // starting the timer is left to Init.
            if (Channel != null)
            {
                _messageBackupTimer.Start();
            }
        }

        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);
            OnDissappearing();
        }

        private void BackupMessage()
        {
            // Writes the current text under the channel id, replacing any earlier draft, then
            // assigns the dictionary back so the ChatSettings setter receives it. Nothing is
            // stored when there is no dictionary or no channel.
            var unsentMessages = ChatSettings.UnsentMessages;
            if (unsentMessages != null && Channel != null)
            {
                unsentMessages[Channel.Id] = OutGoingText;
                ChatSettings.UnsentMessages = unsentMessages;
            }
        }

        /// <summary>
        /// Set either Channel or ChannelId; of Channel only its Id is used, and the channel is
        /// opened afresh by that id.
        /// </summary>
        public class InitParams
        {
            public ChannelViewModel Channel { get; set; }
            public Guid ChannelId { get; set; }
        }

        public void Stop()
        {

        }
    }
}
