/*
 * Keeps a lock-guarded list of subscriptions and hands each published message to those whose type
 * and filter match. Subscribe wraps the handler in a strong or weak wrapper, pairs it with a proxy
 * and returns a token whose disposal removes the entries holding that token. Publish prunes weak
 * entries whose target is gone, copies the list under the lock and delivers through each entry's
 * proxy outside it. PublishAsync runs the same Publish on the thread pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace TinyMessenger
{
    public sealed class TinyMessengerHub : ITinyMessengerHub
    {
        /// <summary>
        /// Every read and write in this class locks on this list; delivery works on a copy.
        /// </summary>
        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction)
            where TMessage : class, ITinyMessage
        {
            // Overloads without a filter accept every message of the type, those without the flag
            // hold the handler strongly, and those without a proxy deliver on the publishing
            // thread.
            return Subscribe(deliveryAction, m => true, true, DefaultTinyMessageProxy.Instance);
        }

        public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, ITinyMessageProxy proxy)
            where TMessage : class, ITinyMessage
        {
            return Subscribe(deliveryAction, m => true, true, proxy);
        }

        public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, bool useStrongReferences)
            where TMessage : class, ITinyMessage
        {
            return Subscribe(deliveryAction, m => true, useStrongReferences, DefaultTinyMessageProxy.Instance);
        }

        public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, bool useStrongReferences, ITinyMessageProxy proxy)
            where TMessage : class, ITinyMessage
        {
            return Subscribe(deliveryAction, m => true, useStrongReferences, proxy);
        }

        public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter)
            where TMessage : class, ITinyMessage
        {
            return Subscribe(deliveryAction, messageFilter, true, DefaultTinyMessageProxy.Instance);
        }

        public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter, ITinyMessageProxy proxy)
            where TMessage : class, ITinyMessage
        {
            return Subscribe(deliveryAction, messageFilter, true, proxy);
        }

        public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter, bool useStrongReferences)
            where TMessage : class, ITinyMessage
        {
            return Subscribe(deliveryAction, messageFilter, useStrongReferences, DefaultTinyMessageProxy.Instance);
        }

        public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter, bool useStrongReferences, ITinyMessageProxy proxy)
            where TMessage : class, ITinyMessage
        {
            // The token's callback is RemoveSubscription, so disposing it and calling Unsubscribe
            // end in the same removal.
            var token = new TinyMessageSubscriptionToken(RemoveSubscription);
            // The weak wrapper holds only the action's target weakly; the filter delegate is still
            // held strongly.
            var subscription = useStrongReferences
                ? (ITinyMessageSubscription)new StrongSubscription<TMessage>(token, deliveryAction, messageFilter)
                : new WeakSubscription<TMessage>(token, deliveryAction, messageFilter);

            lock (_subscriptions)
            {
                _subscriptions.Add(new Subscription(subscription, proxy));
            }

            return token;
        }

        public void Unsubscribe<TMessage>(TinyMessageSubscriptionToken subscriptionToken)
            where TMessage : class, ITinyMessage
        {
            RemoveSubscription(subscriptionToken);
        }

        public void UnsubscribeAll()
        {
            lock (_subscriptions)
            {
                _subscriptions.Clear();
            }
        }

        public void Publish<TMessage>(TMessage message)
            where TMessage : class, ITinyMessage
        {
            List<Subscription> subscriptions;
            lock (_subscriptions)
            {
                // Pruning happens only here, so a collected weak subscriber stays listed until the
                // next Publish of any type.
                _subscriptions.RemoveAll(s => s.Message is IWeakSubscription weak && !weak.IsAlive);
                // Handlers run on this copy, so they may subscribe or unsubscribe while running,
                // and an entry removed after the copy still gets the current message.
                subscriptions = _subscriptions.ToList();
            }

            // The type test uses "is", so a handler for a base message type also gets derived
            // messages. An exception from a filter or handler leaves Publish and skips the entries
            // after it.
            foreach (var subscription in subscriptions.Where(s => s.Message.ShouldAttemptDelivery(message)))
            {
                subscription.Proxy.Deliver(message, subscription.Message);
            }
        }

        public void PublishAsync<TMessage>(TMessage message)
            where TMessage : class, ITinyMessage
        {
            PublishAsync(message, null);
        }

        public void PublishAsync<TMessage>(TMessage message, AsyncCallback callback)
            where TMessage : class, ITinyMessage
        {
            // The task is not returned, so a failure in Publish reaches only the callback, which
            // gets the finished task as its IAsyncResult.
            var task = Task.Run(() => Publish(message));
            if (callback != null)
            {
                task.ContinueWith(t => callback(t));
            }
        }

        private void RemoveSubscription(TinyMessageSubscriptionToken token)
        {
            lock (_subscriptions)
            {
                // Tokens are compared by reference; a token already removed matches nothing, so
                // disposing it twice removes nothing more.
                _subscriptions.RemoveAll(s => s.Message.SubscriptionToken == token);
            }
        }

        private class Subscription
        {
            public Subscription(ITinyMessageSubscription message, ITinyMessageProxy proxy)
            {
                Message = message;
                Proxy = proxy;
            }

            public ITinyMessageSubscription Message { get; }

            public ITinyMessageProxy Proxy { get; }
        }

        private interface IWeakSubscription
        {
            bool IsAlive { get; }
        }

        private class StrongSubscription<TMessage> : ITinyMessageSubscription
            where TMessage : class, ITinyMessage
        {
            private readonly Action<TMessage> _deliveryAction;
            private readonly Func<TMessage, bool> _messageFilter;

            public StrongSubscription(TinyMessageSubscriptionToken token, Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter)
            {
                SubscriptionToken = token;
                _deliveryAction = deliveryAction;
                _messageFilter = messageFilter;
            }

            public TinyMessageSubscriptionToken SubscriptionToken { get; }

            public bool ShouldAttemptDelivery(ITinyMessage message)
            {
                // A message of another type is skipped before the filter runs, so the filter only
                // ever sees TMessage.
                return message is TMessage typed && _messageFilter(typed);
            }

            public void Deliver(ITinyMessage message)
            {
                _deliveryAction((TMessage)message);
            }
        }

        /// <summary>
        /// Holds the action's target weakly: once the subscriber is collected, nothing is delivered.
        /// </summary>
        private class WeakSubscription<TMessage> : ITinyMessageSubscription, IWeakSubscription
            where TMessage : class, ITinyMessage
        {
            /// <summary>
            /// Only the target and method are kept, so this wrapper doesn't keep the subscriber
            /// object alive.
            /// </summary>
            private readonly WeakReference _target;
            private readonly MethodInfo _method;
            private readonly Func<TMessage, bool> _messageFilter;

            public WeakSubscription(TinyMessageSubscriptionToken token, Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter)
            {
                SubscriptionToken = token;
                _target = new WeakReference(deliveryAction.Target);
                _method = deliveryAction.Method;
                _messageFilter = messageFilter;
            }

            public TinyMessageSubscriptionToken SubscriptionToken { get; }

            /// <summary>
            /// A static method has no target to lose, so it counts as alive as long as it is
            /// listed.
            /// </summary>
            public bool IsAlive => _method.IsStatic || _target.IsAlive;

            public bool ShouldAttemptDelivery(ITinyMessage message)
            {
                // Checked again here because the target can be collected between pruning and
                // delivery.
                return IsAlive && message is TMessage typed && _messageFilter(typed);
            }

            public void Deliver(ITinyMessage message)
            {
                var target = _target.Target;
                // The target is read once into a local, which holds it for the call; the method is
                // rebound to it on each delivery.
                if (target != null || _method.IsStatic)
                {
                    ((Action<TMessage>)_method.CreateDelegate(typeof(Action<TMessage>), target))((TMessage)message);
                }
            }
        }
    }
}
