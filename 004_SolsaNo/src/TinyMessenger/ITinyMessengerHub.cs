using System;
using SolsaNo.Common;

namespace TinyMessenger
{
	/// <summary>
	/// Message routing/delivery interface
	/// </summary>
	public interface ITinyMessengerHub
	{
		/// <summary>
		/// Subscribe to a message type with the given destination and delivery action.
		/// </summary>
		/// <typeparam name="TMessage">Type of message</typeparam>
		/// <returns>TinyMessageSubscriptionToken used to unsubscribing</returns>
		TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction)
			where TMessage : class, ITinyMessage;

		/// <summary>
		/// Unsubscribe from a particular message type.
		/// </summary>
		/// <typeparam name="TMessage">Type of message</typeparam>
		/// <param name="subscriptionToken">Subscription token received from Subscribe</param>
		void Unsubscribe<TMessage>(TinyMessageSubscriptionToken subscriptionToken)
			where TMessage : class, ITinyMessage;

		/// <summary>
		///	Publish a message to any subscribers
		/// </summary>
		/// <typeparam name="TMessage">Type of message</typeparam>
		/// <param name="message">Message to deliver</param>
		void Publish<TMessage>(TMessage message) where TMessage : class, ITinyMessage;

		/// <summary>
		///	Publish a message to any subscribers asynchronously
		/// </summary>
		/// <typeparam name="TMessage">Type of message</typeparam>
		/// <param name="message">Message to deliver</param>
		void PublishAsync<TMessage>(TMessage message) where TMessage : class, ITinyMessage;
	}
}
