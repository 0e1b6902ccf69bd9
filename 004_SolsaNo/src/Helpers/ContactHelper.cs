/*
 * Static entry points for reaching the current user's mentor by call, text, email, website or
 * in-app chat. Call, Text and Email resolve their services from the FreshMvvm container on each
 * call, then read the current user and mentor. They check in order that the mentor is subscribed,
 * that the user is connected, and that the needed contact field is filled, showing an alert and
 * stopping at the first failure. A request that passes is tracked with both names and ids and
 * handed to the communication service. ChatMe either switches to the chat tab or offers the other
 * four methods in an action sheet.
 */
using Acr.UserDialogs;
using CyroNo.Gui.PageModels;
using FreshMvvm;
using SolsaNo.Services;
using SolsaNo.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SolsaNo.Helpers
{
    public static class ContactHelper
    {
        /// <summary>
        /// Only the Yes answer in the confirm dialog leads anywhere. Tracking and dialing both run
        /// inside the OnAction callback, so a No or a dismissed dialog does nothing at all.
        /// </summary>
        public static void Call()
        {
            var dialogs = FreshIOC.Container.Resolve<IUserDialogs>();
            var mentorService = FreshIOC.Container.Resolve<IMentorService>();
            var communicationService = FreshIOC.Container.Resolve<ICommunicationService>();
            var userService = FreshIOC.Container.Resolve<IUserService>();

            var user = userService.GetCurrentUser();
            var mentor = mentorService.GetMyMentor();

            // Because this check runs first, a user who is not connected and whose mentor is
            // unsubscribed sees the expiry alert, not the connection alert.
            if (!mentorService.IsMentorSubscribed())
            {
                dialogs.Alert(new AlertConfig { Title = "Mentor's Subscription Expired", Message = "Your Mentor's subscription has expired. Your mentor must be subscribed to make calls from SolsaNo." });
                return;
            }

            if (!user.IsConnectedToMentor)
            {
                dialogs.Alert("You must be connected to a Mentor to call them.");
                return;
            }

            // Only the phone field is checked here, while Text also requires mentor.IsMentor.
            if (string.IsNullOrEmpty(mentor.MentorPhoneNumber))
            {
                dialogs.Alert("Your Mentor does not have a phone number listed.");
                return;
            }

            dialogs.Confirm(new ConfirmConfig
            {
                Message = $"Would you like to call {mentor.MentorName}?",
                OkText = "Yes",
                CancelText = "No",
                OnAction = shouldCall =>
                {
                    if (shouldCall)
                    {
                        // The event is tracked before the number is handed to the dialer.
                        MixpanelService.Current.Track(
                            "Mentor Called",
                            new Dictionary<string, object>
                            {
                                    { "MentorName", mentor.MentorName },
                                    { "MentorId", mentor.Id },
                                    { "UserName", user.FullName },
                                    { "UserId", user.Id }
                            });
                        // Both the display name and the number are passed in, unlike TextMyMentor
                        // and EmailMyMentor, which take no arguments.
                        communicationService.Call(mentor.MentorName, mentor.MentorPhoneNumber);
                    }
                }
            });
        }

        /// <summary>
        /// Unlike Call, this sends at once with no confirmation, and no phone number is passed from
        /// here.
        /// </summary>
        public static void Text()
        {
            var dialogs = FreshIOC.Container.Resolve<IUserDialogs>();
            var mentorService = FreshIOC.Container.Resolve<IMentorService>();
            var communicationService = FreshIOC.Container.Resolve<ICommunicationService>();
            var userService = FreshIOC.Container.Resolve<IUserService>();

            var user = userService.GetCurrentUser();
            var mentor = mentorService.GetMyMentor();

            if (!mentorService.IsMentorSubscribed())
            {
                dialogs.Alert(new AlertConfig { Title = "Mentor's Subscription Expired", Message = "Your Mentor's subscription has expired. Your mentor must be subscribed to send texts from SolsaNo." });
                return;
            }

            if (!user.IsConnectedToMentor)
            {
                dialogs.Alert("You must be connected to a Mentor to text them.");
                return;
            }

            // A text also needs the mentor record flagged IsMentor. If that flag is false, the
            // user sees the same missing-number alert as for an empty number.
            if (!mentor.IsMentor || string.IsNullOrEmpty(mentor.MentorPhoneNumber))
            {
                dialogs.Alert("Your Mentor does not have a phone number listed.");
                return;
            }

            MixpanelService.Current.Track(
                "Mentor Texted",
                new Dictionary<string, object>
                {
                        { "MentorName", mentor.MentorName },
                        { "MentorId", mentor.Id },
                        { "UserName", user.FullName },
                        { "UserId", user.Id }
                });
            communicationService.TextMyMentor();
        }

        /// <summary>
        /// Uses the same gate as Text but checks MentorEmail, and has no IsMentor check and no
        /// confirmation step.
        /// </summary>
        public static void Email()
        {
            var dialogs = FreshIOC.Container.Resolve<IUserDialogs>();
            var mentorService = FreshIOC.Container.Resolve<IMentorService>();
            var communicationService = FreshIOC.Container.Resolve<ICommunicationService>();
            var userService = FreshIOC.Container.Resolve<IUserService>();

            var user = userService.GetCurrentUser();
            var mentor = mentorService.GetMyMentor();

            if (!mentorService.IsMentorSubscribed())
            {
                dialogs.Alert(new AlertConfig { Title = "Mentor's Subscription Expired", Message = "Your Mentor's subscription has expired. Your mentor must be subscribed to send emails from SolsaNo." });
                return;
            }

            if (!user.IsConnectedToMentor)
            {
                dialogs.Alert("You must be connected to a Mentor to email them.");
                return;
            }

            if (string.IsNullOrEmpty(mentor.MentorEmail))
            {
                dialogs.Alert("Your mentor does not have an email address listed.");
                return;
            }

            MixpanelService.Current.Track(
                "Mentor Emailed",
                new Dictionary<string, object>
                {
                        { "MentorName", mentor.MentorName },
                        { "MentorId", mentor.Id },
                        { "UserName", user.FullName },
                        { "UserId", user.Id }
                });
            // Runs after tracking, and the email address is not passed in from here.
            communicationService.EmailMyMentor();
        }
        /// <summary>
        /// "Chat Me!": the chat with the mentor when chat is on, else a choice of the ways above.
        /// </summary>
        public static async Task ChatMe()
        {
            // The mentor is read first because both branches need it: its Id opens the chat
            // channel and its name titles the sheet.
            var mentor = FreshIOC.Container.Resolve<IMentorService>().GetMyMentor();

            if (FreshIOC.Container.Resolve<ILocalSettings>().ChatEnabled)
            {
                // This assumes the main page is a MasterDetailPage whose Detail is a TabbedPage.
                // Any other layout makes these casts throw InvalidCastException.
                var tabs = (TabbedPage)((MasterDetailPage)Application.Current.MainPage).Detail;
                // The chat tab is found by the type of its root page model, not by its position.
                // First throws InvalidOperationException when no tab matches.
                var chatTab = tabs.Children.OfType<NavigationPage>().First(x => x.RootPage.BindingContext is ChatConversationListPageModel);
                // The tab is made current before the channel is opened and awaited.
                tabs.CurrentPage = chatTab;
                await ((ChatConversationListPageModel)chatTab.RootPage.BindingContext).ShowChannelByContact(mentor.Id);
                // With chat enabled, the method returns here, so the call, text, email and website
                // options are never offered.
                return;
            }

            // With chat off, the sheet runs the same gated methods, so each option still shows its
            // own alerts.
            var config = new ActionSheetConfig { Title = $"Contact {mentor.MentorName}", Cancel = new ActionSheetOption("Cancel") };
            config.Options.Add(new ActionSheetOption("Call", Call));
            config.Options.Add(new ActionSheetOption("Text", Text));
            config.Options.Add(new ActionSheetOption("Email", Email));
            // WebClicked returns a Task, so it is wrapped in an async lambda. That lambda runs as
            // a fire-and-forget action, and nothing waits for the browser to open.
            config.Options.Add(new ActionSheetOption("Website", async () => await WebClicked()));
            // ChatMe finishes as soon as the sheet is requested, and the chosen option runs later.
            FreshIOC.Container.Resolve<IUserDialogs>().ActionSheet(config);
        }

        /// <summary>
        /// Opens the mentor's website. Unlike the other options, it has no subscription or
        /// connection check, and it does nothing when there is no mentor or no site.
        /// </summary>
        public static async Task WebClicked()
        {
            var mentopservice = FreshIOC.Container.Resolve<IMentorService>();
            var mentorData = mentopservice.GetMyMentor();
            
            if(mentorData != null && 
                !string.IsNullOrEmpty(mentorData.MentorWebSite))
            {
                var url = mentorData.MentorWebSite;

                if (!url.StartsWith("http://", System.StringComparison.OrdinalIgnoreCase) &&
                    !url.StartsWith("https://", System.StringComparison.OrdinalIgnoreCase))
                {
                    url = "http://" + url;
                }

                await Plugin.Share.CrossShare.Current.OpenBrowser(url);
            }
        }
    }
}
