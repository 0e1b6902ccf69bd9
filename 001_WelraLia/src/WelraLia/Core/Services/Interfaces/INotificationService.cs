/*
 * Notification operations keyed by channel Guid: show a chat notification, clear them, report
 * unread counts.
 */
using System;

namespace WelraLia.Core.Services.Interfaces
{
    public interface INotificationService
    {
        void ClearNotifications(Guid channelId);

        void ShowChatNotification(Guid channelId, string title, string body, string thumbnail, string tag);

        void UreadCountUpdated(int unreadCount);
    }
}
