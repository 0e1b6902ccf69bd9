using System;
using System.IO;
using Android.Graphics;
using Android.Runtime;
using SolsaNo.Droid.Helpers;
using SolsaNo.Services.Interfaces;

namespace SolsaNo.iOS.Services
{
    [Preserve(AllMembers = true)]
    public class MediaService : IMediaService
    {
        /// <summary>
        /// Scales the image so its longer side matches the requested size and keeps the aspect
        /// ratio, then returns JPEG bytes at quality 92.
        /// </summary>
        public byte[] ResizeImage(byte[] imageData, float width, float height)
        {
            // Load the bitmap
            BitmapFactory.Options options = new BitmapFactory.Options();
            options.InPurgeable = true; // Tell to gc that whether it needs free memory, the Bitmap can be cleared
            Bitmap originalImage = BitmapFactory.DecodeByteArray(imageData, 0, imageData.Length, options);
            float finalWidth = 0, finalHeight = 0;
            float currentWidth = originalImage.Width, currentHeight = originalImage.Height;
            Bitmap resizedImage;
            // A portrait 1000x2000 image with height 500 gives a ratio of 4 and a 250x500 result;
            // square images take the width branch.
            if (currentHeight > currentWidth)
            {
                finalHeight = height;
                // Calculate ratio of height and resize such that current height becomes the requested height
                float ratio = currentHeight / height;
                // Using this ratio reduce the current width. This will maintain the aspect ratio.
                finalWidth = currentWidth / ratio;
            }
            else
            {
                finalWidth = width;

                // Calculate ratio of Width and resize such that current Width becomes the requested width
                float ratio = currentWidth / width;

                // Using this ratio reduce the current height. This will maintain the aspect ratio.
                finalHeight = currentHeight / ratio;
            }
            // Casting to int drops the fraction, so a computed 249.9 becomes 249 pixels.
            resizedImage = Bitmap.CreateScaledBitmap(originalImage, (int)finalWidth, (int)finalHeight, true);
            // Once the scaled copy exists, the decoded original is recycled to free its pixel
            // memory early.
            originalImage.Recycle();
            // Convert back to Byte Array
            using (MemoryStream ms = new MemoryStream())
            {
                resizedImage.Compress(Bitmap.CompressFormat.Jpeg, 92, ms);
                resizedImage.Recycle();
                return ms.ToArray();
            }
        }
    }
}
