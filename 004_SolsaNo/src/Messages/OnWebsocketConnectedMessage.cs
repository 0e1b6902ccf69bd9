/*
 * Payload-free internal signal that a websocket connected; carries only the sender.
 */
namespace SolsaNo.Messages
{
    internal class OnWebsocketConnectedMessage : MvxMessage
    {
        public OnWebsocketConnectedMessage(object sender) : base(sender)
        {
        }
    }
}
