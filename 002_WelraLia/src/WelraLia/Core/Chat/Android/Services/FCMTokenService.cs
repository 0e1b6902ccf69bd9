using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Util;

using Firebase.Iid;
using Firebase.Messaging;
using WelraLia.Core.Services.Interfaces;

namespace WelraLia.Core.Chat.Android.Services
{
	public class FCMTokenService : IFcmTokenService
	{
		public string GetToken()
		{
			// This can return null before Firebase has issued a token, so callers must handle a
			// missing value.
			return FirebaseInstanceId.Instance.Token;
		}
	}
}
