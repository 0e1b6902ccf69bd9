using System;

namespace JalneRo.Dtos
{
    /// <summary>
    /// A chat message as a push carries it.
    /// </summary>
    public class Message
    {
        public Guid Id { get; set; }
        public Guid ChannelId { get; set; }
        public Guid SenderId { get; set; }
        public string Text { get; set; }
        public string ImageUrl { get; set; }
        public string ImageAspectRatio { get; set; }
        public DateTimeOffset Date { get; set; }
    }
}
