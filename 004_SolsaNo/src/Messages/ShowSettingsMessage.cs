/*
 * Payload-free request to show settings; only the sender is carried.
 */
namespace SolsaNo.Messages
{
    public class ShowSettingsMessage : MvxMessage
    {
        public ShowSettingsMessage(object sender) : base(sender)
        {
        }
    }
}
