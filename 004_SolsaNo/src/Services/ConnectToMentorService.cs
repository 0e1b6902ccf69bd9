/*
 * Runs the flows that link the current user to a mentor. ChangeMentor prompts for a mentor code,
 * LookupMentor validates and resolves it, and ConnectToMentor checks the mentor, asks for
 * confirmation, calls the server, refreshes the stored mentor and downloads contacts again.
 * ConnectToMentorFromBranchLink takes a code from a link and either runs that same connect path
 * or, for a user who already has a mentor, adds the new mentor as a contact. Steps are tracked in
 * Mixpanel, outcomes are shown in dialogs, and changes are broadcast on the shared messenger so
 * views can refresh.
 */
using System;
using SolsaNo.Models;
using SolsaNo.Services.Interfaces;
using SolsaNo.Messages;
using Acr.UserDialogs;
using System.Threading.Tasks;

namespace SolsaNo.Services
{
    public class ConnectToMentorService : IConnectToMentorService
    {
        private readonly IMentorService mentorService;
        private readonly IUserService userService;
        private readonly IContactService contactService;
        private readonly ILocalSettings settings;

        public ConnectToMentorService(IMentorService mentorService,IUserService userService, IContactService contactService, ILocalSettings settings)
        {
            this.mentorService = mentorService;
            this.userService = userService;
            this.contactService = contactService;
            this.settings = settings;
        }

        public async Task ConnectToMentorFromBranchLink(User user, string mentorCode)
        {
            // user wants to change their mentor
            var mixpanelData = new
            {
                UserId = user.Id,
                UserName = user.FullName,
                MentorCode = mentorCode
            };

            MixpanelService.Current.Track("Changing Mentor from Branch Link", mixpanelData);

            var currentMentor = mentorService.GetMyMentor();

            var newMentor = await mentorService.GetMentorByCode(mentorCode);

            // they're already connected to this mentor.
            if (user.IsConnectedToMentor && newMentor != null && currentMentor.Id == newMentor.Id)
                return;

            // new connection
            if (!user.IsConnectedToMentor)
                await ConnectToMentor(newMentor, user);
            else // connecting to an additional mentor
            {
                // A user who already has a mentor keeps that mentor; the mentor behind the code is
                // added as a contact instead, and the contact's name is shown in the alert.
                var contact = await contactService.ConnectWithMentorCode(mentorCode);

                Messenger.Instance.Publish (new ContactChangedMessage(this, contact));

                UserDialogs.Instance.Alert($"You are now connected to {contact.FirstName}. You can find them in your contacts.", "New Connection!");
            }
        }

        public async Task ChangeMentor(User user, Mentor mentor)
        {
            // user wants to change their mentor
            var mixpanelData = new
            {
                UserId = user.Id,
                UserName = user.FullName,
                MentorId = mentor?.Id,
                MentorName = mentor?.MentorName
            };

            MixpanelService.Current.Track("Changing Mentor", mixpanelData);


            var message = string.Empty;
            // The prompt mentions a current mentor, naming the mentor passed in, only when the
            // user is already connected.
            if (user.IsConnectedToMentor)
                message = $"Your current mentor is {mentor?.FullName}. If you change mentors, they will still be in your contact list.\n\nWhat is the mentor code of the mentor you'd like to connect with?";
            else
                message = $"What is the mentor code of the mentor you'd like to connect to?";


            // ask them the mentor code of the mentor they'd like to find.

            var input = await UserDialogs.Instance.PromptAsync(new PromptConfig()
            {
                CancelText = "Cancel",
                IsCancellable = true,
                InputType = InputType.Default,
                Message = message,
                OkText = "Connect",
                Placeholder = "Mentor Code",
                Title = "Connect to Mentor"
            });

            // Cancel ends the flow with nothing sent.
            if (!input.Ok)
            {
                return;
            }

            var remoteMentor = await LookupMentor(input.Text);

            if (remoteMentor != null)
            {
                var currentMentor = mentorService.GetMyMentor();

                // The null-conditional lets a user with no stored mentor connect; a code for the
                // mentor already stored only gets an alert.
                if (remoteMentor.Id != currentMentor?.Id)
                {
                    await ConnectToMentor(remoteMentor, user);
                }
                else if (remoteMentor.Id == currentMentor.Id)
                {
                    await UserDialogs.Instance.AlertAsync($"You are already connected to {currentMentor.FullName}", "Connect");
                }
            }
        }

        public async Task<Mentor> LookupMentor(string mentorCode)
        {
            // Codes that are null or shorter than three characters are rejected before any
            // request, e.g. "ab" shows the alert and returns null.
            if (mentorCode == null || mentorCode.Length < 3)
            {
                UserDialogs.Instance.Alert("Please enter a valid Mentor Code");
                return null;
            }

            Mentor mentor = null;

            // Any lookup failure is swallowed and treated like an unknown code, so the caller only
            // has to check for null.
            try
            {
                mentor = await mentorService.GetMentorByCode(mentorCode);
            }
            catch(Exception)
            {

            }

            if (mentor == null)
            {
                MixpanelService.Current.Track("Mentor Code Not Found", new { mentorCode });
                UserDialogs.Instance.Alert("A Mentor with that code could not be found. Please check the code and try again.");
            }

            return mentor;
        }

        public async Task ConnectToMentor(Mentor mentor, User user)
        {
            if (mentor != null)
            {
                if (mentor.Id == user.Id)
                {
                    UserDialogs.Instance.Alert("You cannot connect to yourself as a mentor.");
                    return;
                }
                // The subscription counts through the whole day it expires: an expiry on the 10th
                // still allows connecting until midnight at the start of the 11th, local time.
                if (mentor.MentorSubscriptionExpirationDate.Date.AddDays(1) < DateTime.Now)
                {

                    MixpanelService.Current.Track("Tried to connect to expired mentor", new {
                        MentorId = mentor.Id,
                        MentorName = mentor.FullName
                    });

                    UserDialogs.Instance.Alert(new AlertConfig()
                    {
                        Message = $"{mentor.MentorCode}'s subscription has expired. To connect with a mentor, the mentor's subscription must be current.",
                        Title = "Expired Mentor Subscription"
                    });

                    return;
                }

                // Nothing is sent to the server unless the user confirms.
                var ok = await UserDialogs.Instance.ConfirmAsync($"Would you like to connect to {mentor.FullName}?", "Connect", "Yes", "No");

                if(!ok)
                {
                    return;
                }

                try
                {
                    // The server returns the updated user, whose MyMentorId is then used to fetch
                    // and store the mentor before the change is broadcast.
                    user = await mentorService.ConnectToMentor(user.Id, mentor.MentorCode) as User;

                    await mentorService.RefreshMentor(user.MyMentorId);

                    Messenger.Instance.Publish(new UserChangedMessage(this, user));
                }
                catch (Exception)
                {
                    // A failure here stops the flow, so contacts are not downloaded and no
                    // connected message is sent.
                    UserDialogs.Instance.Alert($"Unable to connect to {mentor.MentorName}. Please try again later.");
                    return;

                }

                // The new mentor's card comes down with the contacts, as a pull to refresh brings it.
                try
                {
                    await contactService.DownloadContacts(user.Id, settings.ContentLastUpdated);
                }
                catch (Exception ex)
                {
                    // A failed download is only reported; the connection already made stands and
                    // the connected message still goes out.
                    InsightService.Instance.ReportError(ex);
                }

                Messenger.Instance.Publish(new ConnectedToMentorMessage(this));

                MixpanelService.Current.Track("Connected to Mentor", new System.Collections.Generic.Dictionary<string, object>()
                {
                    { "Mentor Name", mentor.MentorName },
                    { "MentorId", mentor.Id},
                    { "UserName", user.FullName},
                    { "UserId", user.Id }

                });
            }
        }


    }
}
