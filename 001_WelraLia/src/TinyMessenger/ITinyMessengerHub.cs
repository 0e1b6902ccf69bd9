using System;

namespace TinyMessenger
{
    /// <summary>
    /// A simple messenger/event aggregator.<seealso cref="TinyMessengerHub"/>.
    /// </summary>
    public interface ITinyMessengerHub
    {
        /// <summary>
        /// This is the plain overload with the default dispatching strategy. As with the other
        /// overloads, dispose the returned token to unsubscribe. Overloads without useStrongReferences
        /// hold the action strongly. TMessage must be a class that implements ITinyMessage, and the action
        /// receives it already typed.
        /// </summary>
        TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction)
            where TMessage : class, ITinyMessage;

        /// <summary>
        /// Subscribe to a message type using a supplied dispatching strategy.
        /// </summary>
        /// <typeparam name="TMessage">Message type to subscribe for</typeparam>
        /// <param name="deliveryAction">Action to invoke when message is delivered</param>
        /// <param name="proxy">Proxy implementing the supplied dispatching strategy</param>
        /// <returns>Message subscription token</returns>
        TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, ITinyMessageProxy proxy)
            where TMessage : class, ITinyMessage;

        /// <summary>
        /// Subscribe to a message type with the given filter and the default delivery dispatching strategy.
        /// The token returned must be disposed to unsubscribe.
        /// </summary>
        /// <typeparam name="TMessage">Message type to subscribe for.</typeparam>
        /// <param name="deliveryAction">Action to invoke when message is delivered</param>
        /// <param name="useStrongReferences">Use strong references - should not be used unless required by consumer</param>
        /// <returns>Message subscription token</returns>
        TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, bool useStrongReferences)
            where TMessage : class, ITinyMessage;

        /// <summary>
        /// Subscribe to a message type with the given filter and a supplied delivery dispatching strategy.
        /// The token returned must be disposed to unsubscribe.
        /// </summary>
        /// <typeparam name="TMessage">Message type to subscribe for.</typeparam>
        /// <param name="deliveryAction">Action to invoke when message is delivered</param>
        /// <param name="useStrongReferences">Use strong references - should not be used unless required by consumer</param>
        /// <param name="proxy">Proxy implementing the supplied dispatching strategy</param>
        /// <returns>Message subscription token</returns>
        TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, bool useStrongReferences, ITinyMessageProxy proxy)
            where TMessage : class, ITinyMessage;

        /// <summary>
        /// Subscribe to a message type with the given filter and the default delivery dispatching strategy.
        /// The token returned must be disposed to unsubscribe.
        /// </summary>
        /// <typeparam name="TMessage">Message type to subscribe for.</typeparam>
        /// <param name="deliveryAction">Action to invoke when message is delivered</param>
        /// <param name="messageFilter">Filter function</param>
        /// <returns>Message subscription token</returns>
        TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter)
            where TMessage : class, ITinyMessage;

        /// <summary>
        /// Subscribe to a message type with the given destination and delivery action with the given dispatching strategy.
        /// The token returned must be disposed to unsubscribe.
        /// </summary>
        /// <typeparam name="TMessage">Message type to subscribe for.</typeparam>
        /// <param name="deliveryAction">Action to invoke when message is delivered</param>
        /// <param name="messageFilter">Filter function</param>
        /// <param name="proxy">Proxy implementing the supplied dispatching strategy</param>
        /// <returns>Message subscription token</returns>
        TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter, ITinyMessageProxy proxy)
            where TMessage : class, ITinyMessage;

        /// <summary>
        /// Subscribe to a message type with the given destination and delivery action with the default dispatching strategy.
        /// The token returned must be disposed to unsubscribe.
        /// </summary>
        /// <typeparam name="TMessage">Message type to subscribe for.</typeparam>
        /// <param name="deliveryAction">Action to invoke when message is delivered</param>
        /// <param name="messageFilter">Filter function</param>
        /// <param name="useStrongReferences">Use strong references - should not be used unless required by consumer</param>
        /// <returns>Message subscription token</returns>
        TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter, bool useStrongReferences)
            where TMessage : class, ITinyMessage;

        /// <summary>
        /// Subscribe to a message type with the given destination and delivery action with the given dispatching strategy.
        /// The token returned must be disposed to unsubscribe.
        /// </summary>
        /// <typeparam name="TMessage">Message type to subscribe for.</typeparam>
        /// <param name="deliveryAction">Action to invoke when message is delivered</param>
        /// <param name="messageFilter">Filter function</param>
        /// <param name="useStrongReferences">Use strong references - should not be used unless required by consumer</param>
        /// <param name="proxy">Proxy implementing the supplied dispatching strategy</param>
        /// <returns>Message subscription token</returns>
        TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter, bool useStrongReferences, ITinyMessageProxy proxy)
            where TMessage : class, ITinyMessage;

        /// <summary>
        /// Unsubscribe from a particular message type.
        /// Does not throw an exception if the subscription is not found.
        /// </summary>
        /// <typeparam name="TMessage">Message type to unsubscribe for.</typeparam>
        /// <param name="subscriptionToken">Subscription token received from Subscribe().</param>
        void Unsubscribe<TMessage>(TinyMessageSubscriptionToken subscriptionToken)
            where TMessage : class, ITinyMessage;

        /// <summary>
        /// Unregister all current subscribers.
        /// </summary>
        void UnsubscribeAll();

        /// <summary>
        /// Publish a message to any subscribers
        /// </summary>
        /// <typeparam name="TMessage">Message type to deliver.</typeparam>
        /// <param name="message">Message to deliver.</param>
        void Publish<TMessage>(TMessage message)
            where TMessage : class, ITinyMessage;

        /// <summary>
        /// This returns void, so callers cannot await it or see whether any subscriber got the
        /// message. Use the callback overload to be told when publishing ends.
        /// </summary>
        void PublishAsync<TMessage>(TMessage message)
            where TMessage : class, ITinyMessage;

        /// <summary>
        /// The callback is a System.AsyncCallback, which takes an IAsyncResult. It is the only
        /// completion signal, since this method returns nothing.
        /// </summary>
        void PublishAsync<TMessage>(TMessage message, AsyncCallback callback)
            where TMessage : class, ITinyMessage;
    }
}
