/*
 * Backs the home tab: the current user, their mentor, and up to four contacts shown in fixed
 * slots. Init loads user and mentor at once, subscribes to user, mentor and contact change
 * messages, then awaits the locally stored contacts; since Init is async void, the contact slots
 * fill in after Init returns. The mentor bar opens a popup bound to this page model or pushes the
 * connect-to-mentor page. Changing the mentor code needs a subscription, prompts for the new code
 * and replaces User with the service's answer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Acr.UserDialogs;
using SolsaNo.Helpers;
using SolsaNo.Messages;
using SolsaNo.Models;
using SolsaNo.Models.Interfaces;
using SolsaNo.PageModels.Base;
using SolsaNo.PageModels.Tutorial;
using SolsaNo.Services;
using SolsaNo.Services.Interfaces;
using SolsaNo.Views;
using Xamarin.Forms;

namespace SolsaNo.PageModels
{
    /// <summary>
    /// The home tab: the mentor bar and its popup; a mentor also sees their code and first contacts.
    /// </summary>
    public class HomePageModel : BasePageModel
    {
        readonly IUserService userService;
        readonly IMentorService mentorService;
        readonly IContactService contactService;
        readonly ILocalSettings settings;

        public HomePageModel(IUserService userService, IMentorService mentorService, IContactService contactService, ILocalSettings settings)
        {
            this.userService = userService;
            this.mentorService = mentorService;
            this.contactService = contactService;
            this.settings = settings;
        }

        public User User { get; set; }

        public Mentor Mentor { get; set; }

        public string MentorProfilePic => Mentor?.PictureUri;

        public bool MentorPicIsSet => !string.IsNullOrEmpty(MentorProfilePic);

        public IPerson DisplayContact1 { get; set; }

        public IPerson DisplayContact2 { get; set; }

        public IPerson DisplayContact3 { get; set; }

        public IPerson DisplayContact4 { get; set; }

        /// <summary>
        /// A connected user greets their mentor; anyone else looks one up.
        /// </summary>
        public ICommand MentorBarCommand => new Command(async () =>
        {
            // Both the connected flag and a loaded mentor are needed; a connected user whose
            // mentor is not loaded also goes to the connect page.
            if (User?.IsConnectedToMentor == true && Mentor != null)
                Messenger.Instance.Publish(new ShowPopupMessage(this, null, new MentorPopupView { BindingContext = this }));
            else
                await CoreMethods.PushPageModel<ConnectToMentorPageModel>();
        });

        public ICommand CancelCommand => new Command(() => Messenger.Instance.Publish(new HidePopupMessage(this)));

        public ICommand ChatMeCommand => new Command(async () =>
        {
            Messenger.Instance.Publish(new HidePopupMessage(this));
            await ContactHelper.ChatMe();
        });

        public ICommand ChangeMentorCodeCommand => new Command(async () =>
        {
            // User must already be set. Users without a subscription get the subscription popup
            // instead of the prompt.
            if (!User.IsSubscribed)
            {
                Messenger.Instance.Publish(new ShowPopupMessage(this, null, new MentorSubscriptionPopupView(User)));
                return;
            }

            var input = await UserDialogs.Instance.PromptAsync(new PromptConfig
            {
                Title = "Change My Code",
                Message = "What would you like your new mentor code to be?",
                Placeholder = "Mentor Code",
                OkText = "Save",
                CancelText = "Cancel",
                IsCancellable = true
            });

            // Cancel or blank input changes nothing; the text is trimmed before sending, so " abc
            // " is sent as "abc".
            if (!input.Ok || string.IsNullOrWhiteSpace(input.Text))
                return;

            try
            {
                User = await userService.UpdateMentorCodeAsync(User.Id, input.Text.Trim());
            }
            catch (Refit.ApiException ex)
            {
                // A rejected code shows the response body as the message and leaves User
                // unchanged; other exception types are not caught here.
                await UserDialogs.Instance.AlertAsync(ex.Content, "Change My Code");
            }
        });

        public override async void Init(object initData)
        {
            base.Init(initData);

            User = userService.GetCurrentUser();
            Mentor = mentorService.GetMyMentor();

            Messenger.Instance.Subscribe<UserChangedMessage>(message => User = message.User);
            Messenger.Instance.Subscribe<UserRefreshedMessage>(message => User = message.User);
            Messenger.Instance.Subscribe<MentorChangedMessage>(message => Mentor = message.Mentor);
            Messenger.Instance.Subscribe<ContactsUpdatedMessage>(message => ShowContacts(message.Contacts));

            ShowContacts(await contactService.GetContactsLocal());
        }

        void ShowContacts(IEnumerable<Contact> contacts)
        {
            // Null contacts clear all four slots; with two contacts, slots 3 and 4 become null.
            var first = contacts?.Take(4).ToList() ?? new List<Contact>();
            DisplayContact1 = first.ElementAtOrDefault(0);
            DisplayContact2 = first.ElementAtOrDefault(1);
            DisplayContact3 = first.ElementAtOrDefault(2);
            DisplayContact4 = first.ElementAtOrDefault(3);
        }

        /// <summary>
        /// The first time the home tab shows after sign-up, the onboarding runs.
        /// </summary>
        protected override async void ViewIsAppearing(object sender, System.EventArgs e)
        {
            base.ViewIsAppearing(sender, e);

            if (!settings.TutorialShown)
            {
                // The flag is set before the push, so a later appearance, including one while the
                // push is under way, does not open the onboarding again.
                settings.TutorialShown = true;
                await CoreMethods.PushPageModel<SelectInterestPageModel>(null, true);
            }
        }
    }
}
