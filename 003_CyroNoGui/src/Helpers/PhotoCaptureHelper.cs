using System.Threading.Tasks;
using Plugin.Media;
using Plugin.Media.Abstractions;

namespace CyroNo.Gui.Helpers
{
    public static class PhotoCaptureHelper
    {
        /// <summary>
        /// Lets the user pick a photo from the device; null when none was picked.
        /// </summary>
        public static async Task<MediaFile> PickPhoto()
        {
            return await CrossMedia.Current.PickPhotoAsync();
        }
    }
}
