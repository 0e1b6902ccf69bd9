/*
 * On Android, FixOrientation hands back the same stream it receives, with no image processing.
 */
using Android.Graphics;
using SolsaNo.Services.Interfaces;
using System.IO;
using Android.Runtime;

namespace SolsaNo.Droid.Services
{
    [Preserve(AllMembers = true)]
    public class ImageEditorService : IImageEditorService
    {
        Stream IImageEditorService.FixOrientation(Stream stream)
        {
            return stream;
        }
    }
}
