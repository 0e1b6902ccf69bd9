/*
 * Backs the settings screen. The chat flag reads and writes straight through to local settings and
 * keeps no copy here. The password fields serve a change-password popup that binds back to this
 * object; one command opens it, another submits it, and only a successful change hides it.
 */
using System;
using System.Windows.Input;
using Acr.UserDialogs;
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
    /// Change password (the popup binds here), chat on or off (the tabs read it at start) and the tutorial.
    /// </summary>
    public class SettingsPageModel : BasePageModel
    {
        readonly IUserService userService;
        readonly ILocalSettings settings;

        public SettingsPageModel(IUserService userService, ILocalSettings settings)
        {
            this.userService = userService;
            this.settings = settings;
        }

        public bool ChatEnabled
        {
            get => settings.ChatEnabled;
            set => settings.ChatEnabled = value;
        }

        public string CurrentPassword { get; set; }

        public string NewPassword { get; set; }

        public string VerifyNewPassword { get; set; }

        public ICommand ShowChangePasswordCommand => new Command(() =>
        {
            // The fields are cleared before each showing, so the popup never opens with a previous
            // attempt's text.
            CurrentPassword = NewPassword = VerifyNewPassword = null;
            Messenger.Instance.Publish(new ShowPopupMessage(this, null, new ChangePasswordPopupView { BindingContext = this }));
        });

        public ICommand ChangePasswordCommand => new Command(async () =>
        {
            // Only the two new fields are compared. If both are null they count as matching, and
            // the request goes on to the service.
            if (NewPassword != VerifyNewPassword)
            {
                await UserDialogs.Instance.AlertAsync("The new passwords do not match.", "Change Password");
                return;
            }

            try
            {
                await userService.ChangePasswordAsync(CurrentPassword, NewPassword);
            }
            catch (Exception)
            {
                // Any failure keeps the popup open with the typed values, so the user can retry.
                await UserDialogs.Instance.AlertAsync("Unable to change your password. Please check your current password and try again.", "Change Password");
                return;
            }

            Messenger.Instance.Publish(new HidePopupMessage(this));
            await UserDialogs.Instance.AlertAsync("Your password has been changed.", "Change Password");
        });

        /// <summary>
        /// Opens the tutorial slides as a modal page.
        /// </summary>
        public ICommand ViewTutorialCommand => new Command(async () =>
            await CoreMethods.PushPageModel<SlideShowPageModel>(new SlideDeck { Slides = Constants.TutorialSlides }, true));
    }
}
