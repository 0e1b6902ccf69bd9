/*
 * Hub message carrying a chat message's view model and the publishing object, both fixed at
 * construction.
 */
using BravoTix.Client.ViewModels;
using TinyMessenger;

namespace CyroNo.Gui.Messges
{
    public class MessageLongClickedMessage : ITinyMessage
    {
        public object Sender { get; private set; }

        public MessageViewModel Message { get; private set; }

        public MessageLongClickedMessage(object sender, MessageViewModel message)
        {
            Sender = sender;
            Message = message;
        }
    }
}
