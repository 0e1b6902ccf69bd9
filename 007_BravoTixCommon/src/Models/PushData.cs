using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BravoTix.Common.Models;

namespace BravoTix.Common.Models
{
    /// <summary>
    /// Payload of a push notification; the BravoTix flag marks pushes sent by this service.
    /// </summary>
    public class PushData
    {
        public bool BravoTix { get; set; }
        public string Type { get; set; }
        public bool Complete { get; set; }
        public Message Message { get; set; }
        public Guid ChannelId { get; set; }
    }
}
