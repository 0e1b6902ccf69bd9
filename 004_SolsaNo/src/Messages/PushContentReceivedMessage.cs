/*
 * Message carrying a push payload, made of its PushType and a content string, both stored as
 * given.
 */
namespace SolsaNo.Messages
{
    public class PushContentReceivedMessage : MvxMessage
    {
        public PushType ContentPushType { get; set; }

        /// <summary>
        /// The raw string is not parsed or checked here.
        /// </summary>
        public string Content { get; set; }

        public PushContentReceivedMessage(object sender, PushType contentPushType, string content) : base(sender)
        {
            ContentPushType = contentPushType;
            Content = content;
        }
    }
}
