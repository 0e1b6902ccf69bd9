using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BranchXamarinSDK;
using FreshMvvm;
using CyroNo.Gui;
using CyroNo.Gui.PageModels;
using SolsaNo.Helpers;
using SolsaNo.Messages;
using SolsaNo.Models;
using SolsaNo.PageModels;
using SolsaNo.PageModels.Oils;
using SolsaNo.PageModels.Profile;
using SolsaNo.PageModels.Recipes;
using SolsaNo.PageModels.Contacts.Helpers;
using SolsaNo.Services;
using SolsaNo.Services.Interfaces;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;

namespace SolsaNo
{
	public partial class App : Application, IBranchBUOSessionInterface
	{
		ILocalSettings settings;
		BotomTabbedNavigationContainer tabbedNavigation;
		Page mainNavigation;
		Page chatPage;
		Page contactsPage;
		string launchArgument;

		public bool ContentDownloadStarted { get; set; }
		public bool ContentDownloadEnded { get; set; }
		public bool ContentDownloadSuccess { get; set; }

		/// <summary>
		/// A mentor code from a link opened before anyone signed up; sign-up sends it.
		/// </summary>
		public string MentorCode { get; set; }

		/// <summary>
		/// The mentor code typed into NotPremiumPopupView.
		/// </summary>
		public ICommand LoginCommand => new Command(async () =>
		{
			await PopupNavigation.PopAsync();
			await ConnectToMentorFromLink(MentorCode);
		});

		/// <summary>
		/// Chat settings for CyroNo.Gui, before the chat tab is built.
		/// </summary>
		void InitChat(User currentUser, string authToken)
		{
			var insight = FreshIOC.Container.Resolve<IInsightService>();

			WelraLia.Core.WelraLiaCore.Insight = new ChatInsightService();
			WelraLia.Core.Helpers.HLSettings.AuthToken = authToken;

			ChatGui.Settings = new ChatGuiSettings
			{
				AppId = Constants.BravoTixId,
				BravoTixUrl = Constants.BravoTixUrl,
				RealTimeUrl = Constants.RealTimeUrl,
				TochiResourceServer = Constants.TochiResourceServer,
				HttpHandler = FreshIOC.Container.Resolve<INativeClientHandler>().GetNativeClientHandler(),
				ExceptionReporter = new ExceptionReporter(insight),
				GetUser = () => ToChatUser(settings.CurrentUser),
				GetContacts = GetChatContacts,
				GetPlaceholderHeader = () => MessageHelpers.GetEmptyStateMessage(settings.CurrentUser).Item1,
				GetPlaceholderBody = () => MessageHelpers.GetEmptyStateMessage(settings.CurrentUser).Item2,
				UpdateUnreadCount = count => FreshIOC.Container.Resolve<IUnreadCountService>().UpdateUnreadCount(count)
			};

			// Chat events for this user come on the user's own topic.
			WelraLia.Core.Services.PubSubService.Instance.Connect(Constants.WebSocketServer, authToken, $"users/{currentUser.Id}")
				.ContinueWith(t => insight.ReportError(t.Exception), TaskContinuationOptions.OnlyOnFaulted);

			Messenger.Instance.Subscribe<UserChangedMessage>(message =>
				Messenger.Instance.Publish(new CyroNo.Gui.Messges.UserChangedMessage(this, ToChatUser(message.User))));
		}

		static JalneRo.Dtos.User ToChatUser(User user)
		{
			if (user == null) return null;

			return new JalneRo.Dtos.User { Id = user.Id, FirstName = user.FirstName, LastName = user.LastName, PictureUri = user.PictureUri };
		}

		/// <summary>
		/// The contacts that use the app.
		/// </summary>
		static async Task<IEnumerable<JalneRo.Dtos.User>> GetChatContacts()
		{
			var contacts = await FreshIOC.Container.Resolve<IContactService>().GetContactsLocal() ?? new List<Contact>();

			return contacts.Where(x => x.UserId != Guid.Empty)
				.Select(x => new JalneRo.Dtos.User { Id = x.UserId, FirstName = x.FirstName, LastName = x.LastName, PictureUri = x.PictureUri })
				.ToList();
		}

		/// <summary>
		/// Room for the bottom tab bar under each tab's page.
		/// </summary>
		Thickness AndroidTabbedPagePadding()
		{
			return new Thickness(0, 0, 0, 56);
		}

		/// <summary>
		/// The mentor link carries the mentor's code as "m".
		/// </summary>
		public async void InitSessionComplete(BranchUniversalObject buo, BranchLinkProperties blp)
		{
			if (buo?.metadata != null && buo.metadata.TryGetValue("m", out var mentorCode))
			{
				await ConnectToMentorFromLink(mentorCode);
			}
		}

		/// <summary>
		/// Without the link's data the user types the code from the link.
		/// </summary>
		public void SessionRequestError(BranchError error)
		{
			Device.BeginInvokeOnMainThread(async () => await PopupNavigation.PushAsync(new Views.NotPremiumPopupView { BindingContext = this }));
		}

		async Task ConnectToMentorFromLink(string mentorCode)
		{
			if (string.IsNullOrWhiteSpace(mentorCode)) return;

			var user = FreshIOC.Container.Resolve<IUserService>().GetCurrentUser();
			if (user == null)
			{
				MentorCode = mentorCode;
				return;
			}

			try
			{
				await FreshIOC.Container.Resolve<IConnectToMentorService>().ConnectToMentorFromBranchLink(user, mentorCode.Trim());
			}
			catch (Exception ex)
			{
				FreshIOC.Container.Resolve<IInsightService>().ReportError(ex);
			}
		}

		/// <summary>
		/// nameof gives each key a value equal to its own name, so Oil is "Oil"; renaming a member
		/// changes the key string too.
		/// </summary>
		public class DownloadServiceIocKeys
		{
			public const string User = nameof(User);
			public const string Mentor = nameof(Mentor);
			public const string FeaturedRecipe = nameof(FeaturedRecipe);
			public const string ContactGroup = nameof(ContactGroup);
			public const string Contact = nameof(Contact);
			public const string Faq = nameof(Faq);
			public const string Oil = nameof(Oil);
			public const string Recipe = nameof(Recipe);
			public const string TopLevelUses = nameof(TopLevelUses);
			public const string UseCategory = nameof(UseCategory);
			public const string ViewInstructions = nameof(ViewInstructions);
		}

		/// <summary>
		/// Every method reads or writes Owner, so Owner must be set before any of them is called.
		/// </summary>
		private sealed class StartupCoordinator
		{
			public User user;
			public App Owner;
			public string chatChannelId;

			internal void EnsureUserLoggedIn()
			{
				var userService = FreshIOC.Container.Resolve<IUserService>();
				// The stored user is checked only when no user was handed in. Saving the flag back
				// means the correction runs at most once per stored user.
				if (user == null)
				{
					var currentUser = userService.GetCurrentUser();
					//if you know the user has past the initial screen, but was never saved as hasLoggedIn
					if (currentUser != null && !currentUser.HasLoggedIn)
					{
						currentUser.HasLoggedIn = true; //this corrects buggy builds where hasLoggedIn was never implemented
						userService.SetCurrentUser(currentUser);
					}
				}
			}

			internal void RefreshContent()
			{
				var refreshService = FreshIOC.Container.Resolve<IRefreshService>();

				refreshService.RefreshDataAsync(user, OnDownloadStarted, OnDownloadEnded, OnDownloadCompleted);
			}

			internal void OnDownloadStarted()
			{
				Owner.ContentDownloadStarted = true;
			}

			internal void OnDownloadEnded()
			{
				Owner.ContentDownloadEnded = true;
			}

			internal void OnDownloadCompleted(bool result)
			{
				// The result is recorded whether or not it succeeded; only a failure shows the
				// error dialog.
				Owner.ContentDownloadSuccess = result;
				if (!result)
				{
					DialogHelpers.DownloadErrorDialog();
				}
			}

			internal void ShowMainPage()
			{
				// BuildTabs must run first because it creates the tabbedNavigation used as Detail
				// below.
				BuildTabs();

				// A resolved page that is not a MasterDetailPage becomes null here and fails on
				// the next line.
				var masterPage = FreshPageModelResolver.ResolvePageModel<HomeMasterDetailPageModel>() as MasterDetailPage;
				masterPage.Detail = Owner.tabbedNavigation;

				Owner.MainPage = masterPage;
			}

			internal void BuildTabs()
			{
				Owner.tabbedNavigation = new BotomTabbedNavigationContainer();

				var pages = new List<Page>();

				// Tab order matters: the home tab is picked below as pages[2], so adding a tab
				// before it shifts that index.
				pages.Add(Owner.tabbedNavigation.AddTab<OilHomePageModel>(null, "oils1", null));
				pages.Add(Owner.tabbedNavigation.AddTab<RecipesHomePageModel>(null, "recipes1", null));
				pages.Add(Owner.tabbedNavigation.AddTab<HomePageModel>(null, "home1", null));
				pages.Add(Owner.contactsPage = Owner.tabbedNavigation.AddTab<ContactListPageModel>(null, "contacts1", null));

				if (Owner.settings.ChatEnabled)
				{
					// Chat is initialised before its tab is created.
					Owner.InitChat(Owner.settings.CurrentUser, Owner.settings.AuthToken);

					Owner.chatPage = Owner.tabbedNavigation.AddTab<ChatConversationListPageModel>(null, "chat1", chatChannelId);
					pages.Add(Owner.chatPage);
				}
				else
				{
					// Hook up profile page instead of chat page
					pages.Add(Owner.tabbedNavigation.AddTab<ShowProfilePageModel>(null, "profile1", null));
				}

				// Padding is applied after the fifth tab is added, so chat or profile gets it too.
				ApplyAndroidTabPadding(pages);

				Owner.mainNavigation = Owner.tabbedNavigation;

				// If we are contacting our mentor directly, go straight to chat
				if (!string.IsNullOrEmpty(chatChannelId) && Owner.chatPage != null)
				{
					Owner.tabbedNavigation.CurrentPage = Owner.chatPage;
				}
				else
				{
					// When the driods load, chat does not load in the background, meaning the user gets to see the chat icon choose a color, so set the homepage back as the current.
					Owner.tabbedNavigation.CurrentPage = pages[2];
				}

				Owner.tabbedNavigation.Appearing += OnTabsAppearing;
			}

			internal void OnTabsAppearing(object sender, EventArgs e)
			{
				Messenger.Instance.Publish(new TabsSetMessage(Owner));
			}

			internal void ApplyAndroidTabPadding(List<Page> pages)
			{
				// android padding for tabs so they don't get overlapped by android tabs on the bottom
				if (Device.RuntimePlatform.Equals("Android"))
				{
					foreach (var page in pages)
					{
						// Nested tabbed pages are left without padding.
						if (page is TabbedPage==false)
						{
							page.Padding = Owner.AndroidTabbedPagePadding();
						}
					}
				}
			}

			internal void HandleLaunchArgument()
			{
				if (!string.IsNullOrEmpty(Owner.launchArgument))
				{
					// A malformed or relative launch argument throws here and is ignored, so a bad
					// link never stops startup.
					try
					{
						var uri = new Uri(Owner.launchArgument);
						Owner.OnAppLinkRequestReceived(uri);
					}
					catch (Exception)
					{
					}
				}
			}
		}
	}
}
