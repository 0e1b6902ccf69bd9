/*
 * Shows the user's chat channels as a list, with the most recent activity first, and opens a
 * conversation page for the chosen channel. Init returns at once. A background task then waits for
 * the host's user, starts the shared chat client, hooks live message and unread-count updates, and
 * loads the first channel list. RefreshCommand reloads the list each time the view appears, unless
 * a page returning here asked to skip it through ReverseInit. Channels is read through Filter,
 * while incoming messages, hiding and refreshes change the unfiltered _channels and then raise
 * Channels so bindings read it again. Navigation goes through the host's PushPageModelHandler when
 * one is set, and through CoreMethods otherwise.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Acr.UserDialogs;
using WelraLia.Core;
using WelraLia.Core.Helpers;
using WelraLia.Core.Messages;
using WelraLia.Core.Models;
using WelraLia.Core.Services.Interfaces;
using CyroNo.Gui.Messges;
using CyroNo.Gui.Services;
using Plugin.Connectivity;
using Plugin.Settings;
using BravoTix.Client;
using BravoTix.Client.Dto;
using BravoTix.Common;
using JalneRo.Dtos;
using Xamarin.Forms;

namespace CyroNo.Gui.PageModels
{
    public class ChatConversationListPageModel : BasePageModel
    {
        private readonly IFcmTokenService fcmTokenService;
        /// <summary>
        /// Only stopped here, when a NotificationReceivedMessage arrives; the null-conditional call
        /// means that works even while no timer has been set.
        /// </summary>
        PCLTimer _notificationTimer;

        public static bool IsVisiable { get; private set; }

        public Command ConversationClickedCommand
        {
            get
            {
                // Each read builds a new command, and the tapped channel is pushed without
                // checking which page is on top, unlike the Guid overload.
                return new Command<UserChannelViewModel>(async channel => { await ShowChannelById(channel); });
            }
        }



        public Command AddChatClickedCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // A host-supplied handler takes over navigation when present; otherwise the
                    // member picker is pushed through CoreMethods with the second argument true,
                    // whereas the handler is given false.
                    if (ChatGui.Settings.PushPageModelHandler == null)
                    {
                        await CoreMethods.PushPageModel<ChatConversationSelectMembersPageModel>(null, true);
                    }
                    else
                    {
                        await ChatGui.Settings.PushPageModelHandler.Invoke(this, typeof(ChatConversationSelectMembersPageModel), false, null);
                    }
                });
            }
        }

        Guid _userId;
        /// <summary>
        /// Set by ReverseInit and consumed by the next refresh, so exactly one refresh is skipped
        /// after a page returns true.
        /// </summary>
        private bool skipRefresh;
        public Command RefreshCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // Until the background init has set up the client there is nothing to ask, so
                    // the command does nothing and the first list comes from InitInBackground.
                    if (!ChatClient.IsInit)
                    {
                        return;
                    }

                    if (skipRefresh)
                    {
                        skipRefresh = false;
                        return;
                    }
    
                    // Set before the try so the finally block resets it on every path, including
                    // the early return when offline or when Channels is null.
                    IsRefreshing = true;

                    try
                    {
                        if (!CrossConnectivity.Current.IsConnected || ChatClient.Current.Channels == null)
                        {
                            return;
                        }

                        var sw = Stopwatch.StartNew();
                        var options = await ChatClient.Current.Channels.GetChannelList(true);
                        sw.Stop();

                        // Hidden channels are dropped and the rest sorted by LastMessageDate,
                        // newest first, the same ordering InitInBackground uses; the new
                        // collection replaces _channels through the Channels setter.
                        Channels = new ObservableCollection<UserChannelViewModel>(options.Where(x => !x.Hidden).OrderByDescending(x => x.LastMessageDate));
                        RaisePropertyChanged(nameof(Channels));
                    }
                    catch (Exception ex)
                    {
                        // Errors are reported and swallowed, leaving the previous list on screen.
                        WelraLiaCore.Insight.TrackError(ex);
                    }
                    finally
                    {
                        IsRefreshing = false;
                    }
                });
            }
        }


        public Command HideChannelCommand
        {
            get
            {
                return new Command<UserChannelViewModel>(async channelViewModel =>
                {
                    // IsBusy is cleared whatever HideChannel returns, but the row leaves the list
                    // only when the call reports success.
                    IsBusy = true;

                    var isSuccess = await ChatClient.Current.Channels.HideChannel(channelViewModel.Id, true);
                    IsBusy = false;

                    if (isSuccess)
                    {
                        // Removal targets _channels, because while a Filter is set the Channels
                        // getter returns a fresh copy that nothing else holds.
                        _channels.Remove(channelViewModel);
                        RaisePropertyChanged(nameof(Channels));
                    }
                });
            }
        }

        public bool ShowPlaceholder
        {
            get
            {
                if (!string.IsNullOrEmpty(Filter))
                {
                    return false;
                }

                // A null Channels compares as not equal to zero, so no placeholder shows before
                // the first load; it shows only for an empty, unfiltered list.
                return Channels?.Count == 0;
            }
        }

        public string PlaceholderHeader
        {
            get
            {
                if (ChatGui.Settings == null)
                {
                    return string.Empty;
                }

                // The text comes from a host callback and a null result becomes empty; the User
                // setter raises this and PlaceholderBody so both are read again when the user
                // changes.
                return ChatGui.Settings.GetPlaceholderHeader.Invoke() ?? string.Empty;
            }
        }

        public string PlaceholderBody
        {
            get
            {
                if (ChatGui.Settings == null)
                {
                    return string.Empty;
                }

                return ChatGui.Settings.GetPlaceholderBody.Invoke() ?? string.Empty;
            }
        }

        public override void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);

            // Only a boxed true sets the flag; false, null or data of any other type clears it.
            skipRefresh = returnedData as bool? ?? false;
        } 


        public bool IsRefreshing { get; set; }

        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);
          
            // Refresh runs on every appearance; the badge is then set from the client's unread
            // count on the main thread, and the count is passed to the host's optional
            // UpdateUnreadCount callback.
            RefreshCommand.Execute(null);

            if (ChatClient.IsInit)
            {
                var unreadCount = ChatClient.Current.UnreadCount;

                Device.BeginInvokeOnMainThread(() =>
                {
                    // Set initial unread count
                    Plugin.Badge.CrossBadge.Current.SetBadge(unreadCount);
                });

                ChatGui.Settings?.UpdateUnreadCount?.Invoke(unreadCount);
            }
        }

        /// <summary>
        /// Raised by the chat client for each incoming message: the channel moves to the top of the
        /// list, or is inserted there if absent, keeping the newest-first order. Nothing happens
        /// before the first list is loaded.
        /// </summary>
        private void OnMessage(object sender, BravoTix.Client.Dto.UserChannelViewModel channel, BravoTix.Common.Models.Message message)
        {
            if (_channels != null)
            {
                if (!_channels.Contains(channel))
                {
                    _channels.Insert(0, channel);
                }
                else
                {
                    var index = _channels.IndexOf(channel);
                    _channels.Move(index, 0);
                }
                RaisePropertyChanged(nameof(Channels));
            }
        }

        /// <summary>
        /// Opens the one-to-one conversation with a contact, meaning a channel with exactly two
        /// members, one of them the given user. An empty Guid returns before any navigation; if no
        /// channel matches, the app is left at the root page.
        /// </summary>
        public async Task ShowChannelByContact(Guid userId)
        {
            if (userId == default(Guid))
            {
                return;
            }

            await CoreMethods.PopToRoot(false);

            var channelViewModel =  Channels?.FirstOrDefault(x =>
            {
                {
                    if (x.Members.Count() != 2) return false;
                    {
                        return x.Members?.FirstOrDefault(m => m.UserId == userId) != null;
                    }
                }
            });

            if (channelViewModel != null)
            {
                await PushChatConversationPage(new ChatConversationNewPageModel.InitParams { ChannelId = channelViewModel.Id });
            }
        }

        /// <summary>
        /// String entry point used for init data and ShowChatMessage; text that does not parse as a
        /// Guid is ignored.
        /// </summary>
        public async Task ShowChannelById(string channelId)
        {
            if (Guid.TryParse(channelId, out var id))
            {
                await ShowChannelById(id);
            }
        }

        private async Task ShowChannelById(Guid channelId)
        {
            // If the top page already shows this channel nothing happens; if it shows another
            // conversation the stack is popped to the root first, so conversations do not pile up.
            // Any other top page gets the conversation pushed over it.
            if (CurrentPage.Navigation.NavigationStack.LastOrDefault()?.BindingContext is ChatConversationNewPageModel convPageModel)
            {
                if (convPageModel.Channel.Id == channelId)
                {
                    return;
                }

                await CoreMethods.PopToRoot(false);
            }

            await PushChatConversationPage(new ChatConversationNewPageModel.InitParams{ChannelId = channelId});
        }

        private async Task ShowChannelById(UserChannelViewModel channel)
        {
            await PushChatConversationPage(new ChatConversationNewPageModel.InitParams { ChannelId = channel.Id });
        }

        /// <summary>
        /// Shared by every way of opening a conversation; the host handler, when set, decides how
        /// the page is shown.
        /// </summary>
        private async Task PushChatConversationPage(object initParams)
        {
            if (ChatGui.Settings.PushPageModelHandler == null)
            {
                await CoreMethods.PushPageModel<ChatConversationNewPageModel>(initParams);
            }
            else
            {
                await ChatGui.Settings.PushPageModelHandler.Invoke(this, typeof(ChatConversationNewPageModel), false,
                    initParams);
            }
        }

        public string ViewMessage { get; set; }

        public string Filter { get; set; }

        /// <summary>
        /// With a Filter set, each read returns a new collection of matching channels, so changes
        /// made to it do not reach _channels; without one it returns the stored collection itself.
        /// </summary>
        public ObservableCollection<UserChannelViewModel> Channels
        {
            get
            {
                if (!string.IsNullOrEmpty(Filter) && _channels != null)
                {
                    // Find channels with members that match the filter
                    return new ObservableCollection<UserChannelViewModel>(_channels.Where(channel => ChannelMatchesFilter(channel, Filter)));
                }

                return _channels;
            }
            set { _channels = value; }
        }

        ObservableCollection<UserChannelViewModel> _channels;
        User _user;

        public User User
        {
            get => _user;
            set
            {
                _user = value;
                RaisePropertyChanged(nameof(User));
                RaisePropertyChanged(nameof(PlaceholderHeader));
                RaisePropertyChanged(nameof(PlaceholderBody));
            }
        }

        /// <summary>
        /// The three subscriptions last as long as the page model. A user change refreshes the
        /// placeholder texts through the User setter. A received notification stops the
        /// notification timer. A ShowChatMessage opens the channel from its id string.
        /// </summary>
        public ChatConversationListPageModel()
        {
            fcmTokenService = DependencyService.Get<IFcmTokenService>();


            Messenger.Instance.Subscribe<UserChangedMessage>((message) =>
            {
                User = message.User;
            });

            Messenger.Instance.Subscribe<NotificationReceivedMessage>((message) =>
            {
                 _notificationTimer?.Stop();
            });

            Messenger.Instance.Subscribe<ShowChatMessage>(async (message) =>
            {
                await ShowChannelById(message.ChannelId);
            });
        }

        /// <summary>
        /// Maps the platform to iOS or Android only, then registers the token from fcmTokenService
        /// with the chat client when one is available.
        /// </summary>
        private async Task RegisterDeviceToken()
        {
            var platform = DevicePlatform.Android;
            if (Device.RuntimePlatform == "iOS")
            {
                platform = DevicePlatform.iOS;
            }

            var token = fcmTokenService.GetToken();
            if (token != null)
            {
                await ChatClient.SetDeviceTokenAsync(token, platform);
            }
        }


        public override void Init(object initData)
        {
            base.Init(initData);

            // This is in the background because we need to return immediately with a list of possibly previously loaded channels
            InitInBackground(initData);
        }

        private void InitInBackground(object initData)
        {
            // Runs on a thread-pool thread, so UI work below is sent to the main thread, and
            // exceptions are reported rather than reaching the caller.
            Task.Run(async () =>
            {
                try
                {
                    // Any RuntimePlatform other than iOS or UWP is treated as Android.
                    var platform = DevicePlatform.Android;
                    if (Device.RuntimePlatform == "iOS")
                    {
                        platform = DevicePlatform.iOS;
                    }
                    else if (Device.RuntimePlatform == "UWP")
                    {
                        platform = DevicePlatform.UWP;
                    }

                    // Polls every 100 ms, with no time limit, until the host supplies a user; each
                    // assignment goes through the User setter.
                    while ((User = ChatGui.Settings.GetUser.Invoke()) == null)
                    {
                        await Task.Delay(100);
                    }

                    // When starting offline the client is left uninitialised, so RefreshCommand
                    // stays a no-op until ChatClient is initialised, for example by the
                    // conversation page's Init.
                    if (!CrossConnectivity.Current.IsConnected)
                    {
                        return;
                    }

                    var httpClientHandler = ChatGui.Settings.HttpHandler ?? new HttpClientHandler();
                    var appId = ChatGui.Settings.AppId;
                    var authToken = HLSettings.AuthToken;
                    var user = new BravoTix.Common.Models.User
                    {
                        Id = User.Id,
                        FirstName = User.FirstName,
                        LastName = User.LastName,
                        PictureUri = User.PictureUri
                    };

                    // The client is built from host settings and the stored auth token, and a copy
                    // of the host user's id, names and picture becomes the chat identity.
                    await ChatClient.Init(httpClientHandler, appId,
                        authToken, user,
                        new Uri(ChatGui.Settings.BravoTixUrl),
                        new Uri(ChatGui.Settings.RealTimeUrl),
                        new Uri(ChatGui.Settings.TochiResourceServer),
                        platform,  ChatGui.Settings.ExceptionReporter, DependencyService.Get<INotificationService>());

                    // OnMessage keeps the list order in step with live messages from here on.
                    ChatClient.Current.Channels.OnMessage += OnMessage;

                    var token = fcmTokenService.GetToken();
                    if (token != null)
                    {
                        await ChatClient.SetDeviceTokenAsync(token, platform);
                    }

                    _userId = User.Id;

                    // Keeps the app badge equal to the client's unread count whenever that
                    // property changes, not only when this page appears.
                    ChatClient.Current.PropertyChanged += (s, e) =>
                    {
                        if (e.PropertyName == nameof(ChatClient.Current.UnreadCount))
                        {
                            var unreadCount = ChatClient.Current.UnreadCount;
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                Plugin.Badge.CrossBadge.Current.SetBadge(unreadCount);
                            });
                        }
                    };

                    var channels = await ChatClient.Current.Channels.GetChannelList(true);
                    // Same filter and ordering as RefreshCommand, assigned from the background
                    // thread.
                    Channels = new ObservableCollection<UserChannelViewModel>(channels.Where(x => !x.Hidden).OrderByDescending(x => x.LastMessageDate));

                    // A string passed as init data is treated as a channel id and opened on the
                    // main thread once the list has loaded.
                    if (initData is string channelId)
                    {
                        Device.BeginInvokeOnMainThread(async () => await ShowChannelById(channelId));
                    }

                }
                catch (Exception ex)
                {
                    WelraLiaCore.Insight.TrackError(ex);
                }
            });

        }

        /// <summary>
        /// Matching ignores case by upper-casing both sides. A channel matches when any member
        /// other than the current user has a first or last name containing the filter. For example,
        /// with filter "an" and a member named Anna, "ANNA" contains "AN", so the channel matches;
        /// a match on the current user alone does not count.
        /// </summary>
        private bool ChannelMatchesFilter(UserChannelViewModel channel, string filter)
        {
            filter = filter.ToUpper();
            return channel.Members.Where(member =>
             {
                 if (member.UserId != User.Id)
                 {
                     return member.User?.FirstName?.ToUpper().Contains(filter) == true || member.User?.LastName?.ToUpper().Contains(filter) == true;
                 }
                 return false;
             }).Count() > 0;
        }
    }
}
