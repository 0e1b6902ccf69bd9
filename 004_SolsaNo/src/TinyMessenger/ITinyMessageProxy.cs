namespace TinyMessenger
{
	public interface ITinyMessageProxy
	{
		/// <summary>
		/// Receives the subscription with the message, so an implementation controls how delivery
		/// happens.
		/// </summary>
		void Deliver(ITinyMessage message, ITinyMessageSubscription subscription);
	}
}
