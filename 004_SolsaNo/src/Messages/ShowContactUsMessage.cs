/*
 * Payload-free request to show contact-us; only the sender is carried.
 */
namespace SolsaNo.Messages
{
    public class ShowContactUsMessage : MvxMessage
    {
        public ShowContactUsMessage(object sender) : base(sender)
        {
        }
    }
}
