/*
 * Previews a picked photo for a mentor. Save & Continue uploads it, stores the returned address on
 * the current user and saves that user before moving on to the tutorial. Init must run first,
 * because it supplies both the photo path and the user that the save command changes.
 */
using System;
using System.IO;
using System.Windows.Input;
using Acr.UserDialogs;
using SolsaNo.Models;
using SolsaNo.PageModels.Base;
using SolsaNo.Services.Interfaces;
using SolsaNo.ViewModels.Tutorial;
using Xamarin.Forms;

namespace SolsaNo.PageModels.Tutorial
{
    /// <summary>
    /// Init data: the picked photo's path. Shows the greeting the mentor's contacts will see; Save & Continue
    /// uploads the photo as the mentor's picture.
    /// </summary>
    public class PhotoPreviewPageModel : BasePageModel
    {
        readonly IUserService userService;
        readonly IImageService imageService;

        public PhotoPreviewPageModel(IUserService userService, IImageService imageService)
        {
            this.userService = userService;
            this.imageService = imageService;
        }

        public User Mentor { get; set; }

        public string MentorProfilePic { get; set; }

        /// <summary>
        /// False when Init received no string path.
        /// </summary>
        public bool MentorPicIsSet => !string.IsNullOrEmpty(MentorProfilePic);

        public ICommand CancelCommand => new Command(async () => await CoreMethods.PopPageModel());

        public ICommand SaveContinueCommand => new Command(async () =>
        {
            try
            {
                // The image service answers null when the upload fails.
                Mentor.PictureUri = await imageService.UploadUserProfilePic(File.OpenRead(MentorProfilePic)) ?? throw new IOException();
                // The user is saved only after the upload returns a value. A missing path makes
                // the file open throw, and that ends in the same alert.
                await userService.SaveCurrentUserAsync(Mentor);
            }
            catch (Exception)
            {
                // Upload failures and save failures share this message, and the page stays where
                // it is.
                await UserDialogs.Instance.AlertAsync("Unable to upload your photo. Please try again later.", "Upload Photo");
                return;
            }

            await CoreMethods.PushPageModel<ViewTutorialViewModel>();
        });

        public override void Init(object initData)
        {
            base.Init(initData);

            MentorProfilePic = initData as string;
            Mentor = userService.GetCurrentUser();
        }
    }
}
