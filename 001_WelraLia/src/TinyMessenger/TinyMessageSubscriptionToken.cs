/*
 * Holds the removal callback the hub hands in; disposing calls it with this token, which the hub
 * compares against each stored subscription's token.
 */
using System;

namespace TinyMessenger
{
    /// <summary>
    /// Returned by Subscribe; disposing it unsubscribes.
    /// </summary>
    public sealed class TinyMessageSubscriptionToken : IDisposable
    {
        private readonly Action<TinyMessageSubscriptionToken> _unsubscribe;

        public TinyMessageSubscriptionToken(Action<TinyMessageSubscriptionToken> unsubscribe)
        {
            _unsubscribe = unsubscribe;
        }

        public void Dispose()
        {
            _unsubscribe(this);
        }
    }
}
