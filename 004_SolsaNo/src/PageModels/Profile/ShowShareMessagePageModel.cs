/*
 * Shows the sharing message and pushes EditShareMessagePageModel with it. The edited text comes
 * back through ReverseInit, which replaces the shown one.
 */
using System.Windows.Input;
using SolsaNo.PageModels.Base;
using SolsaNo.Services.Interfaces;
using Xamarin.Forms;

namespace SolsaNo.PageModels.Profile
{
    /// <summary>
    /// The mentor's sharing message; the default one until they write their own.
    /// </summary>
    public class ShowShareMessagePageModel : BasePageModel
    {
        readonly IUserService userService;

        public ShowShareMessagePageModel(IUserService userService)
        {
            this.userService = userService;
        }

        public string ShareMessage { get; set; }

        public ICommand EditCommand => new Command(async () => await CoreMethods.PushPageModel<EditShareMessagePageModel>(ShareMessage));

        public override void Init(object initData)
        {
            base.Init(initData);

            // The null-conditional steps cover a missing user or preference, so either falls back
            // to the default, as an empty stored message does.
            var shareMessage = userService.GetCurrentUser()?.UserPreference?.ShareMessage;
            ShareMessage = string.IsNullOrEmpty(shareMessage) ? Constants.DefaultShareMessage : shareMessage;
        }

        public override void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);

            // The cast expects the string that the editor's Save passes back.
            ShareMessage = (string)returnedData;
        }
    }
}
