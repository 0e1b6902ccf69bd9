using TinyMessenger;

namespace CyroNo.Gui.Messges
{
    /// <summary>
    /// Asks the chat list to open the channel with this id.
    /// </summary>
    public class ShowChatMessage : ITinyMessage
    {
        public object Sender { get; private set; }

        public string ChannelId { get; private set; }

        public ShowChatMessage(object sender, string channelId)
        {
            Sender = sender;
            ChannelId = channelId;
        }
    }
}
