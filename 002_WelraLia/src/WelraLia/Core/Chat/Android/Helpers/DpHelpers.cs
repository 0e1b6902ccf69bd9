using Xamarin.Forms.Platform.Android;

namespace WelraLia.Core.Chat.Android.Helpers
{
	public static class DpHelpers
	{
		/// <summary>
		/// Density-independent pixels to screen pixels, e.g. 100 at density 3 gives 300.
		/// </summary>
		public static int DpToPixels(this int dp)
		{
			return (int)global::Android.App.Application.Context.ToPixels(dp);
		}
	}
}
