/*
 * Payload-free signal that the tabs were set; only the sender is carried.
 */
namespace SolsaNo.Messages
{
    public class TabsSetMessage : MvxMessage
    {
        public TabsSetMessage(object sender) : base(sender)
        {
        }
    }
}
