/*
 * Hub message carrying only the publishing object, fixed at construction.
 */
using TinyMessenger;

namespace CyroNo.Gui.Messges
{
    public class NotificationReceivedMessage : ITinyMessage
    {
        public object Sender { get; private set; }

        public NotificationReceivedMessage(object sender)
        {
            Sender = sender;
        }
    }
}
