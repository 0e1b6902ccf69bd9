/*
 * Lets the user edit their sharing message. Init takes the current text, and SaveCommand sends it
 * through the user service, then pops back with the stored text, which
 * ShowShareMessagePageModel.ReverseInit takes up. CancelCommand pops with no data.
 */
using System;
using System.Windows.Input;
using Acr.UserDialogs;
using SolsaNo.PageModels.Base;
using SolsaNo.Services.Interfaces;
using Xamarin.Forms;

namespace SolsaNo.PageModels.Profile
{
    /// <summary>
    /// Init data: the message to edit. Save returns the saved one to the page below.
    /// </summary>
    public class EditShareMessagePageModel : BasePageModel
    {
        readonly IUserService userService;

        public EditShareMessagePageModel(IUserService userService)
        {
            this.userService = userService;
        }

        public string ShareMessage { get; set; }

        public ICommand SaveCommand => new Command(async () =>
        {
            try
            {
                // The text passed back is the one in the preference the service returns, not the
                // typed one.
                var preference = await userService.UpdateShareMessage(ShareMessage);
                await CoreMethods.PopPageModel(preference.ShareMessage);
            }
            catch (Exception)
            {
                // After a failure no pop happens, so the page stays open with the typed text for
                // another try.
                await UserDialogs.Instance.AlertAsync("Unable to save your sharing message. Please try again later.", "Sharing Message");
            }
        });

        public ICommand CancelCommand => new Command(async () => await CoreMethods.PopPageModel());

        public override void Init(object initData)
        {
            base.Init(initData);

            ShareMessage = initData as string;
        }
    }
}
