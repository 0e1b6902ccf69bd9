/*
 * Message carrying the MessageViewModel that was long-clicked, so subscribers can act on that
 * exact message.
 */
using BravoTix.Client.ViewModels;

namespace SolsaNo.Messages
{
    public class MessageLongClickedMessage : MvxMessage
    {
        public MessageViewModel Message { get; set; }

        public MessageLongClickedMessage(object sender, MessageViewModel message) : base(sender)
        {
            Message = message;
        }
    }
}
