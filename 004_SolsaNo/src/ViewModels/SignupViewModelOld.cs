/*
 * Signs a new user up from the fields bound to User when SignupCommand runs, sending the details,
 * the mailing-list choice and the mentor code the App holds at that moment. On success the App
 * gets the returned user through SignedUp. On failure the error goes to the insight service and an
 * alert asks the user to check their details.
 */
using System;
using System.Windows.Input;
using Acr.UserDialogs;
using SolsaNo.Helpers;
using SolsaNo.Models;
using SolsaNo.PageModels.Base;
using SolsaNo.Services;
using SolsaNo.Services.Interfaces;
using Xamarin.Forms;

namespace SolsaNo.ViewModels
{
    /// <summary>
    /// The first screen (Pages/SignupPageOld): Save signs the new user up, with the mentor code of a link opened
    /// before, and hands them to the app's start.
    /// </summary>
    public class SignupViewModelOld : BasePageModel
    {
        readonly IUserService userService;
        readonly IInsightService insightService;

        public SignupViewModelOld(IUserService userService, IInsightService insightService)
        {
            this.userService = userService;
            this.insightService = insightService;
        }

        public User User { get; set; } = new User();

        /// <summary>
        /// Each read of the property builds a new Command. IsBusy is set for the whole call and
        /// cleared in finally, whatever the outcome.
        /// </summary>
        public ICommand SignupCommand => new Command(async () =>
        {
            var app = Application.Current.AsApp();

            IsBusy = true;
            try
            {
                var user = await userService.SignupAsync(User.LoginEmail, User.Password, User.FirstName, User.LastName,
                    User.CustomerPhoneNumber, app.MentorCode, User.SubscribeToMailingList);

                // The code is cleared only after the signup returns. A failed attempt therefore
                // keeps it for the next try, and a later signup does not reuse it.
                app.MentorCode = null;
                app.SignedUp(user);
            }
            catch (Exception ex)
            {
                insightService.ReportError(ex);
                await UserDialogs.Instance.AlertAsync("We could not sign you up. Please check your details and try again.", "Sign Up");
            }
            finally
            {
                IsBusy = false;
            }
        });
    }
}
