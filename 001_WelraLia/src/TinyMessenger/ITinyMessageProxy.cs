namespace TinyMessenger
{
    /// <summary>
    /// TinyMessageSubscription delivery dispatching strategy
    /// </summary>
    public interface ITinyMessageProxy
    {
        /// <summary>
        /// Dispatches a message to a subscription.
        /// Does not hold a reference to the message after the delivery action has returned.
        /// </summary>
        /// <param name="message">Message to deliver</param>
        /// <param name="subscription">Subscription to deliver to</param>
        void Deliver(ITinyMessage message, ITinyMessageSubscription subscription);
    }
}
