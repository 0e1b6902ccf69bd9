/*
 * Payload-free signal about a push notification; only the sender is carried.
 */
namespace SolsaNo.Messages
{
    public class PushNotificationMessage : MvxMessage
    {
        public PushNotificationMessage(object sender) : base(sender)
        {
        }
    }
}
