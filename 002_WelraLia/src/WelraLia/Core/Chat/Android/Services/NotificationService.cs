/*
 * Android notification service registered with the Xamarin.Forms DependencyService.
 * ClearNotifications cancels the notification tagged "chat" with id channelId.GetHashCode(), so
 * notifications must be posted with that same tag and id.
 */
using System;
using Android.App;
using AndroidX.Core.App;
using CyroNo.Gui.Services;

[assembly: Xamarin.Forms.Dependency(typeof(WelraLia.Core.Chat.Android.Services.NotificationService))]
namespace WelraLia.Core.Chat.Android.Services
{
	public class NotificationService : CyroNo.Gui.Services.NotificationService
	{
		public override void ClearNotifications(Guid channelId)
		{
			var notificationManager = (NotificationManager)global::Android.App.Application.Context.GetSystemService(global::Android.App.Application.NotificationService);
			notificationManager.Cancel("chat", channelId.GetHashCode());
		}
	}
}
