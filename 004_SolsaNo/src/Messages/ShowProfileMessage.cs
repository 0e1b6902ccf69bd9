/*
 * Payload-free internal request to show the profile; carries only the sender.
 */
namespace SolsaNo.Messages
{
    internal class ShowProfileMessage : MvxMessage
    {
        public ShowProfileMessage(object sender) : base(sender)
        {
        }
    }
}
