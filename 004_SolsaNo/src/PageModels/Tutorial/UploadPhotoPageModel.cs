/*
 * Takes a photo with the camera or picks one from the gallery, then opens the preview with the
 * file's path.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Plugin.Media;
using Plugin.Media.Abstractions;
using SolsaNo.PageModels.Base;
using Xamarin.Forms;

namespace SolsaNo.PageModels.Tutorial
{
    public class UploadPhotoPageModel : BasePageModel
    {
        public ICommand TakeNewPhotoCommand => new Command(async () => await Preview(await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions())));

        public ICommand ChooseFromGalleryCommand => new Command(async () => await Preview(await CrossMedia.Current.PickPhotoAsync()));

        async Task Preview(MediaFile photo)
        {
            // A cancelled capture or pick gives null, and the page then stays where it is.
            if (photo != null)
                await CoreMethods.PushPageModel<PhotoPreviewPageModel>(photo.Path);
        }
    }
}
