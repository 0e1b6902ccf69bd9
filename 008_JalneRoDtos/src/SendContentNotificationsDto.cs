/*
 * Carries one content push to a single recipient; Content is typed object so any value fits, while
 * ContentType is a bare int.
 */
using System;

namespace JalneRo.Dtos
{
    public class SendContentNotificationsDto
    {
        public string Audience { get; set; }
        public Guid RecipientId { get; set; }
        public object Content { get; set; }
        public PushType PushType { get; set; }
        public int ContentType { get; set; }
        public NotificationType NotificationType { get; set; }
        public NotificationDto Notification { get; set; }
    }
}
