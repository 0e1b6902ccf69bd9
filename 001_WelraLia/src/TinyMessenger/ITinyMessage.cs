namespace TinyMessenger
{
    /// <summary>
    /// TinyMessage interface. Variables in this type are immutable,
    /// </summary>
    public interface ITinyMessage
    {
        /// <summary>
        /// Source of message
        /// </summary>
        object Sender { get; }
    }
}
