/*
 * Channel entity holding its messages, its member records and a raw MemberKey byte array.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BravoTix.Common.Models
{
    public class Channel : BaseModel
    {
        public List<Message> Messages { get; set; }
        public List<ChannelMember> Members { get; set; }
        public byte[] MemberKey { get; set; }
    }
}
