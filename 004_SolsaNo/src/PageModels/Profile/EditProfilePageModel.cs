/*
 * Backs the profile editor for the current user and their mentor, both loaded in Init from their
 * services. Save sends User through the user service and pops; any exception keeps the page open
 * with an alert. Picking a photo uploads it at once but sets only the in-memory User's PictureUri,
 * so the profile points at it only after Save. Changing the mentor runs the mentor-change flow,
 * then copies the connection fields from the service's current user and reloads Mentor.
 */
using System;
using System.Windows.Input;
using Acr.UserDialogs;
using Plugin.Media;
using SolsaNo.Models;
using SolsaNo.PageModels.Base;
using SolsaNo.PageModels.Tutorial;
using SolsaNo.Services.Interfaces;
using Xamarin.Forms;

namespace SolsaNo.PageModels.Profile
{
    /// <summary>
    /// Edits a copy of the current user; Save sends it with PUT /users.
    /// </summary>
    public class EditProfilePageModel : BasePageModel, IProfilePageModel
    {
        readonly IUserService userService;
        readonly IMentorService mentorService;
        readonly IConnectToMentorService connectToMentorService;
        readonly IImageService imageService;

        public EditProfilePageModel(IUserService userService, IMentorService mentorService, IConnectToMentorService connectToMentorService, IImageService imageService)
        {
            this.userService = userService;
            this.mentorService = mentorService;
            this.connectToMentorService = connectToMentorService;
            this.imageService = imageService;
        }

        public User User { get; set; }

        public Mentor Mentor { get; set; }

        public ICommand SaveChangesCommand => new Command(async () =>
        {
            try
            {
                await userService.SaveCurrentUserAsync(User);
                await CoreMethods.PopPageModel();
            }
            catch (Exception)
            {
                await UserDialogs.Instance.AlertAsync("Unable to save your profile. Please try again later.", "Edit Profile");
            }
        });

        public ICommand GetPictureCommand => new Command(async () =>
        {
            var photo = await CrossMedia.Current.PickPhotoAsync();
            if (photo == null)
                return;

            // A null URI means the upload failed, and User keeps its old picture.
            var pictureUri = await imageService.UploadUserProfilePic(photo.GetStream());
            if (pictureUri == null)
                await UserDialogs.Instance.AlertAsync("Unable to upload your photo. Please try again later.", "Edit Photo");
            else
                User.PictureUri = pictureUri;
        });

        public ICommand ChangeMentorCommand => new Command(async () =>
        {
            await connectToMentorService.ChangeMentor(User, Mentor);

            // Only IsConnectedToMentor and MyMentorId are copied, so other unsaved edits in User
            // survive the mentor change.
            var current = userService.GetCurrentUser();
            User.IsConnectedToMentor = current.IsConnectedToMentor;
            User.MyMentorId = current.MyMentorId;
            Mentor = mentorService.GetMyMentor();
        });

        /// <summary>
        /// The interest page receives this same User object.
        /// </summary>
        public ICommand EditInterestCommand => new Command(async () => await CoreMethods.PushPageModel<SelectInterestPageModel>(User));

        public ICommand ChangeShareMessageCommand => new Command(async () => await CoreMethods.PushPageModel<ShowShareMessagePageModel>());

        public ICommand shareMessageInfoCommand => new Command(async () =>
            await UserDialogs.Instance.AlertAsync("Your personal sharing message is the text sent with your link when you share the app using your mentor subscription.", "Sharing Message"));

        public override void Init(object initData)
        {
            base.Init(initData);

            User = userService.GetCurrentUser();
            Mentor = mentorService.GetMyMentor();
        }
    }
}
