/*
 * Receives Firebase data messages and token refreshes. Only payloads with a "BravoTix" key are
 * handled. When the pub/sub connection is down and ChatClient is initialised, the payload first
 * goes to ChatClient.Current.OnPushReceived; either way SendNotification follows.
 */
using System;
using Android.App;
using Android.Util;
using Firebase.Messaging;
using System.Collections.Generic;
using BravoTix.Client;
using Android.Content;
using WelraLia.Core.Services;

namespace WelraLia.Core.Chat.Android.Firebase
{
	public class MyFirebaseMessagingService : FirebaseMessagingService
	{
		public override async void OnMessageReceived(RemoteMessage remoteMessage)
		{
			try
			{
				if (remoteMessage.Data.ContainsKey("BravoTix"))
				{
					if (!PubSubService.Instance.IsConnected() && ChatClient.IsInit)
					{
						await ChatClient.Current.OnPushReceived(remoteMessage.Data);
						SendNotification(remoteMessage);
					}
					else
					{
						SendNotification(remoteMessage);
					}
				}
			}
			catch (Exception e)
			{
				Log.Error("MyFirebaseMessagingService", e.ToString());
			}
		}


		// Firebase hands a new token here; it replaces the registration the chat backend holds.
		public override void OnNewToken(string token)
		{
			MyFirebaseIIDService.OnTokenRefresh(token);
		}

		void SendNotification(RemoteMessage remoteMessage)
		{
			// Both "Message" and "Notification" keys are needed; NotificationBuilder does nothing
			// here unless a subclass overrides it.
			if (remoteMessage.Data.ContainsKey("Message") && remoteMessage.Data.ContainsKey("Notification"))
			{
				NotificationBuilder(this, remoteMessage.Data);
			}
		}

		public virtual void NotificationBuilder(Context context, IDictionary<string, string> data)
		{

		}
	}
}
