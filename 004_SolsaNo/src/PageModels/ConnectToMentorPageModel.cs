/*
 * Drives the connect-to-mentor page. A lookup by the entered code fills Mentor, which makes the
 * mentor visible. Connecting then leaves the page only once the mentor service reports that same
 * mentor as the user's own. Init records whether the current user is already connected.
 */
using System.Windows.Input;
using SolsaNo.Messages;
using SolsaNo.Models;
using SolsaNo.PageModels.Base;
using SolsaNo.Services;
using SolsaNo.Services.Interfaces;
using SolsaNo.Views;
using Xamarin.Forms;

namespace SolsaNo.PageModels
{
    /// <summary>
    /// Finds a mentor by code and connects to them; the connection's checks are the service's.
    /// </summary>
    public class ConnectToMentorPageModel : BasePageModel
    {
        readonly IUserService userService;
        readonly IMentorService mentorService;
        readonly IConnectToMentorService connectToMentorService;

        public ConnectToMentorPageModel(IUserService userService, IMentorService mentorService, IConnectToMentorService connectToMentorService)
        {
            this.userService = userService;
            this.mentorService = mentorService;
            this.connectToMentorService = connectToMentorService;
        }

        public bool IsConnectedToMentor { get; set; }

        public string MentorCode { get; set; }

        public Mentor Mentor { get; set; }

        public bool ShowMentor => Mentor != null;

        public FormattedString Description { get; } = new FormattedString
        {
            Spans = { new Span { Text = "Ask your mentor for their Mentor Code and search for it above." } }
        };

        /// <summary>
        /// The code is trimmed before the lookup, and a null code stays null. The lookup's result,
        /// null included, replaces Mentor.
        /// </summary>
        public ICommand LookupMentorCommand => new Command(async () => Mentor = await connectToMentorService.LookupMentor(MentorCode?.Trim()));

        public ICommand ConnectToMentorCommand => new Command(async () =>
        {
            await connectToMentorService.ConnectToMentor(Mentor, userService.GetCurrentUser());

            // The page stays open unless the connection took effect, which is checked by comparing
            // the stored mentor's Id with the Id of the shown mentor.
            if (mentorService.GetMyMentor()?.Id == Mentor.Id)
                await CoreMethods.PopPageModel();
        });

        /// <summary>
        /// Opens the subscription popup by publishing a message rather than by navigating, and
        /// passes the current user to the popup.
        /// </summary>
        public ICommand ShowManageAccountCommand => new Command(() =>
            Messenger.Instance.Publish(new ShowPopupMessage(this, null, new MentorSubscriptionPopupView(userService.GetCurrentUser()))));

        public override void Init(object initData)
        {
            base.Init(initData);

            // A missing current user counts as not connected.
            IsConnectedToMentor = userService.GetCurrentUser()?.IsConnectedToMentor ?? false;
        }
    }
}
