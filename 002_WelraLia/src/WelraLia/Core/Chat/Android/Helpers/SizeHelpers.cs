/*
 * Computes a power-of-two bitmap sample size, doubling while both halved sides stay above the
 * request; a zero requested side is derived from the other through the image's aspect ratio.
 */
using System.Drawing;

namespace WelraLia.Core.Chat.Android.Helpers
{
	public static class SizeHelpers
	{
		public static int CalculateInSampleSize(Size currentSize, Size reqSize)
		{
			
			float height = currentSize.Height;
			float width = currentSize.Width;
			if (reqSize.Width == 0)
			{
				reqSize.Width = (int)((float)reqSize.Height / height * width);
			}
			if (reqSize.Height == 0)
			{
				reqSize.Height = (int)((float)reqSize.Width / width * height);
			}

			double inSampleSize = 1;
			if (height > reqSize.Height || width > reqSize.Width)
			{
				var halfHeight = (int)(height / 2);
				var halfWidth = (int)(width / 2);

				// 4000x3000 into 500x500: halves 2000 and 1500 allow 2 and then 4; at 4, 375 is
				// not above 500, so 4 is returned.
				while ((halfHeight / inSampleSize) > reqSize.Height && (halfWidth / inSampleSize) > reqSize.Width)
				{
					inSampleSize *= 2;
				}
			}
			return (int)inSampleSize;
		}
	}
}
