/*
 * Holds a user identifier paired with that user's unread count.
 */
using System;

namespace JalneRo.Dtos
{
    public class ChannelMember
    {
        public Guid UserId { get; set; }
        public int UnreadCount { get; set; }
    }
}
