/*
 * Keeps at most one toast per channel: showing disposes the channel's earlier toast before storing
 * the new one, and clearing disposes and forgets it. Both run on the main thread, which is the
 * only place the dictionary is touched.
 */
using System;
using System.Collections.Generic;
using Acr.UserDialogs;
using WelraLia.Core.Services.Interfaces;
using Xamarin.Forms;

namespace CyroNo.Gui.Services
{
    /// <summary>
    /// Shows chat notifications in the app as toasts, one per channel; platforms override what they show natively.
    /// </summary>
    public class NotificationService : INotificationService
    {
        readonly Dictionary<Guid, IDisposable> toasts = new Dictionary<Guid, IDisposable>();

        public virtual void ClearNotifications(Guid channelId)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (toasts.TryGetValue(channelId, out var toast))
                {
                    toast.Dispose();
                    toasts.Remove(channelId);
                }
            });
        }

        public virtual void ShowChatNotification(Guid channelId, string title, string body, string thumbnail, string tag)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (toasts.TryGetValue(channelId, out var toast))
                {
                    toast.Dispose();
                }

                // The toast text is the title, a colon and the body, e.g. "Ann: Hi".
                toasts[channelId] = UserDialogs.Instance.Toast(new ToastConfig($"{title}: {body}"));
            });
        }

        public virtual void UreadCountUpdated(int unreadCount)
        {
            // Does nothing when the settings or the callback are unset.
            ChatGui.Settings?.UpdateUnreadCount?.Invoke(unreadCount);
        }
    }
}
