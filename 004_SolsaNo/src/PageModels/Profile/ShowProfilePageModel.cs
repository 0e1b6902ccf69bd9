/*
 * Shows the current user and their mentor. Both are read from the services in Init, then replaced
 * whenever a user-changed, user-refreshed or mentor-changed message is published. EditCommand
 * pushes EditProfilePageModel.
 */
using System.Windows.Input;
using SolsaNo.Messages;
using SolsaNo.Models;
using SolsaNo.PageModels.Base;
using SolsaNo.Services;
using SolsaNo.Services.Interfaces;
using Xamarin.Forms;

namespace SolsaNo.PageModels.Profile
{
    public class ShowProfilePageModel : BasePageModel, IProfilePageModel
    {
        readonly IUserService userService;
        readonly IMentorService mentorService;

        public ShowProfilePageModel(IUserService userService, IMentorService mentorService)
        {
            this.userService = userService;
            this.mentorService = mentorService;
        }

        public User User { get; set; }

        public Mentor Mentor { get; set; }

        public ICommand EditCommand => new Command(async () => await CoreMethods.PushPageModel<EditProfilePageModel>());

        public override void Init(object initData)
        {
            base.Init(initData);

            User = userService.GetCurrentUser();
            Mentor = mentorService.GetMyMentor();

            // Both user messages carry a whole User, which replaces the shown object rather than
            // updating its fields.
            Messenger.Instance.Subscribe<UserChangedMessage>(message => User = message.User);
            Messenger.Instance.Subscribe<UserRefreshedMessage>(message => User = message.User);
            Messenger.Instance.Subscribe<MentorChangedMessage>(message => Mentor = message.Mentor);
        }
    }
}
