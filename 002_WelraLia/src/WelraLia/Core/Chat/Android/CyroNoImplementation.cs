using Acr.UserDialogs;
using Android;
using Android.App;
using Android.Gms.Tasks;
using Android.OS;
using AndroidX.Core.App;
using Firebase.Messaging;
using FreshMvvm;
using Plugin.CurrentActivity;
using SolsaNo.Droid.Services;
using SolsaNo.Services;
using SolsaNo.Services.Interfaces;
using WelraLia.Core.Chat.Android.Firebase;

namespace WelraLia.Core.Chat.Android
{
	/// <summary>
	/// The Android set-up the shared code relies on: the plugins' current activity and the platform
	/// services, registered before the App is built so that it never replaces them.
	/// </summary>
	public static class CyroNoImplementation
	{
		public static void Init(Activity activity)
		{
			CrossCurrentActivity.Current.Init(activity, null);
			UserDialogs.Init(activity);
			Stormlion.PhotoBrowser.Droid.Platform.Init(activity);
			// The shared code's device stand-ins, set before the App is built.
			new AndroidDevices().Install();

			FreshIOC.Container.Register<IFireAnalyticsService, FireAnalyticsService>();
			FreshIOC.Container.Register<ISystemInformationService, SystemInformationService>();
			FreshIOC.Container.Register<IDeviceInformationService, AlvaVio.Services.DeviceInformationService>();
			FreshIOC.Container.Register<IMediaService, SolsaNo.iOS.Services.MediaService>();
			FreshIOC.Container.Register<IImageEditorService, ImageEditorService>();
			FreshIOC.Container.Register<ILocalContactService, LocalContactService>();
			FreshIOC.Container.Register<IKeyboardService, KeyboardService>();

			// Chat notifications are posted only with this permission from Android 13 on.
			if (Build.VERSION.SdkInt >= BuildVersionCodes.Tiramisu)
				ActivityCompat.RequestPermissions(activity, new[] { Manifest.Permission.PostNotifications }, 0);

			// Firebase reports a token only when it changes, so the current one is asked for here.
			FirebaseMessaging.Instance.GetToken().AddOnSuccessListener(new TokenListener());
		}

		class TokenListener : Java.Lang.Object, IOnSuccessListener
		{
			public void OnSuccess(Java.Lang.Object result)
			{
				MyFirebaseIIDService.OnTokenRefresh(result?.ToString());
			}
		}
	}
}
