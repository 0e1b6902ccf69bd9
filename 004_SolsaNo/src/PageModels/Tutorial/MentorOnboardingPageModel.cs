using System.Windows.Input;
using SolsaNo.PageModels.Base;
using SolsaNo.ViewModels.Tutorial;
using Xamarin.Forms;

namespace SolsaNo.PageModels.Tutorial
{
    /// <summary>
    /// A mentor's onboarding step: upload the photo their contacts will see, or do it later.
    /// </summary>
    public class MentorOnboardingPageModel : BasePageModel
    {
        public ICommand SkipUploadPhotoCommand => new Command(async () => await CoreMethods.PushPageModel<ViewTutorialViewModel>());

        public ICommand UploadPhotoCommand => new Command(async () => await CoreMethods.PushPageModel<UploadPhotoPageModel>());
    }
}
