/*
 * Handles a refreshed Firebase token: it is saved as the static FCMTokenService.Token for
 * GetToken, then registered with ChatClient as an Android device token, and any exception is
 * ignored.
 */
using System;
using Acr.UserDialogs;
using Acr.UserDialogs.Infrastructure;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Firebase.Messaging;
using BravoTix.Client;
using BravoTix.Common;
using JalneRo.Dtos;

namespace WelraLia.Core.Chat.Android.Firebase
{
	public class MyFirebaseIIDService
	{
		const string TAG = "MyFirebaseIIDService";

		public static async void OnTokenRefresh(string refreshedToken)
		{
			try
			{
				Services.FCMTokenService.Token = refreshedToken;
				Log.Debug(TAG, "Refreshed token received");
				await ChatClient.SetDeviceTokenAsync(refreshedToken, DevicePlatform.Android);
			}
			catch (Exception)
			{
			}
		}
	}
}
