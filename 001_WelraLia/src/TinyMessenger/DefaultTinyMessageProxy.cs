/*
 * Passes each message straight to the subscription on the calling thread, so the publisher waits
 * until the handler returns.
 */
namespace TinyMessenger
{
    /// <summary>
    /// Delivers on the publishing thread.
    /// </summary>
    public sealed class DefaultTinyMessageProxy : ITinyMessageProxy
    {
        public static DefaultTinyMessageProxy Instance { get; } = new DefaultTinyMessageProxy();

        public void Deliver(ITinyMessage message, ITinyMessageSubscription subscription)
        {
            subscription.Deliver(message);
        }
    }
}
