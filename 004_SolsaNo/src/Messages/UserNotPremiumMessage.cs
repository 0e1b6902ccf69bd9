/*
 * Payload-free signal that the user is not premium; carries only the sender.
 */
namespace SolsaNo.Messages
{
    public class UserNotPremiumMessage : MvxMessage
    {
        public UserNotPremiumMessage(object sender) : base(sender)
        {
        }
    }
}
