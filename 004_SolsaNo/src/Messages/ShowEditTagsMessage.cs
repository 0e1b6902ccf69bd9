/*
 * Payload-free request to show tag editing; carries only the sender.
 */
namespace SolsaNo.Messages
{
    public class ShowEditTagsMessage : MvxMessage
    {
        public ShowEditTagsMessage(object sender) : base(sender)
        {
        }
    }
}
