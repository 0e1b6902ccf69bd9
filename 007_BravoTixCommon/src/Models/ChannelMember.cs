/*
 * Joins one user to one channel with that member's unread count; Channel is kept out of JSON.
 */
using System;
using Newtonsoft.Json;

namespace BravoTix.Common.Models
{
    public class ChannelMember : BaseModel
    {
        public Guid UserId { get; set; }
        public Guid ChannelId { get; set; }
        public int UnreadCount { get; set; }
        public User User { get; set; }
        [JsonIgnore]
        public Channel Channel { get; set; }
    }
}
