/*
 * Gives shared code the latest Firebase token through the Xamarin.Forms DependencyService;
 * GetToken reads the static Token, which stays null until OnTokenRefresh stores one.
 */
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.Core.App;
using Android.Util;

using Firebase.Messaging;
using WelraLia.Core.Services.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(WelraLia.Core.Chat.Android.Services.FCMTokenService))]
namespace WelraLia.Core.Chat.Android.Services
{
	public class FCMTokenService : IFcmTokenService
	{
		/// <summary>
		/// The latest token Firebase reported (MyFirebaseIIDService.OnTokenRefresh).
		/// </summary>
		public static string Token { get; set; }

		public string GetToken()
		{
			return Token;
		}
	}
}
