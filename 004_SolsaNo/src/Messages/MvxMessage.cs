/*
 * Base class the app's messages derive from, implementing TinyMessenger's ITinyMessage by keeping
 * the sender passed to its constructor.
 */
using TinyMessenger;

namespace SolsaNo.Messages
{
    /// <summary>
    /// Message base
    /// </summary>
    public abstract class MvxMessage : ITinyMessage
    {
        public MvxMessage(object sender)
        {
            Sender = sender;
        }

        public object Sender { get; set; }
    }
}
