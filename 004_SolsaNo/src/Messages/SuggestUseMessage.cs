/*
 * Payload-free signal to suggest a use; carries only the sender.
 */
namespace SolsaNo.Messages
{
    public class SuggestUseMessage : MvxMessage
    {
        public SuggestUseMessage(object sender) : base(sender)
        {
        }
    }
}
