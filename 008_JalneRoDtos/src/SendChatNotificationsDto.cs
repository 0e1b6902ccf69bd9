/*
 * Carries one chat push request: audience, message, sender, channel members with unread counts,
 * notification content, and the push and notification kinds.
 */
using System.Collections.Generic;

namespace JalneRo.Dtos
{
    public class SendChatNotificationsDto
    {
        public string Audience { get; set; }
        public Message Message { get; set; }
        public System.Guid SenderId { get; set; }
        public IEnumerable<ChannelMember> ChannelMembers { get; set; }
        public NotificationDto Notification { get; set; }
        public PushType PushType { get; set; }
        public NotificationType NotificationType { get; set; }
    }
}
