/*
 * Scales a System.Drawing.Size by a single factor so width and height keep their ratio, fitting a
 * maximum width, a maximum height or both, and divides a size by a sampling step. Each public
 * scaler computes its factor and passes it to AdjustCurrentSize, which rounds both dimensions.
 */
using System;
using System.Drawing;

namespace WelraLia.Core.Extensions
{
    public static class ImageHelperExtension
    {
        public static Size WithMaxWidthMantainAspectRatio(this Size currentSize, int maxWidth = 0)
        {
            if (maxWidth == 0)
            {
                throw new ArgumentException("maxWidht must not be 0.");
            }

            // Example: 800x600 with maxWidth 400 gives factor 0.5, so 400x300; a factor above one
            // enlarges instead.
            var resizeAjustFactor = (float)maxWidth / currentSize.Width;
            return AdjustCurrentSize(currentSize, resizeAjustFactor);
        }

        public static Size WithMaxHeightMantainAspectRatio(this Size currentSize, int maxHeight = 0)
        {
            if (maxHeight == 0)
            {
                throw new ArgumentException(FormattableString.Invariant($"{nameof(maxHeight)} must not be 0."));
            }

            var resizeAjustFactor = (float)maxHeight / currentSize.Height;
            return AdjustCurrentSize(currentSize, resizeAjustFactor);
        }

        public static Size WithMaxSizeMantainAspectRatio(this Size currentSize, Size maxSize)
        {
            var resizeAjustFactor = (float)maxSize.Height / currentSize.Height;
            // Taking the smaller factor makes both sides fit: 800x600 into 400x400 gives
            // min(0.667, 0.5) = 0.5, so 400x300.
            resizeAjustFactor = Math.Min(resizeAjustFactor, (float)maxSize.Width / currentSize.Width);

            return AdjustCurrentSize(currentSize, resizeAjustFactor);
        }

        private static Size AdjustCurrentSize(Size currentSize, float maxResizeFactor)
        {
            // Size is a struct, so only the parameter copy changes and is returned; the caller's
            // value stays as it was.
            currentSize.Width = (int)Math.Round(maxResizeFactor * currentSize.Width);
            currentSize.Height = (int)Math.Round(maxResizeFactor * currentSize.Height);
            return currentSize;
        }

        public static Size AdjustForInSampleSize(this Size size, int inSampleSize)
        {
            // A step of 1 or less returns the size unchanged; otherwise 1000 by 4 gives 250,
            // truncating toward zero.
            if (inSampleSize > 1)
            {
                size.Width = (int)((double)size.Width / inSampleSize);
                size.Height = (int)((double)size.Height / inSampleSize);
            }

            return size;
        }
    }
}
