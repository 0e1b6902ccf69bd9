/*
 * Contract for one subscription: its token, a delivery check, and delivery.
 */
namespace TinyMessenger
{
    public interface ITinyMessageSubscription
    {
        TinyMessageSubscriptionToken SubscriptionToken { get; }
        bool ShouldAttemptDelivery(ITinyMessage message);
        void Deliver(ITinyMessage message);
    }
}
