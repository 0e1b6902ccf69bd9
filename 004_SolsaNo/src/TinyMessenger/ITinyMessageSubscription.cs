using SolsaNo.Common;

namespace TinyMessenger
{
	public interface ITinyMessageSubscription
	{
		TinyMessageSubscriptionToken SubscriptionToken { get; }
		/// <summary>
		/// Answers per message, so a subscription can refuse one message yet accept others.
		/// </summary>
		bool ShouldAttemptDelivery(ITinyMessage message);

		void Deliver(ITinyMessage message);
	}
}
