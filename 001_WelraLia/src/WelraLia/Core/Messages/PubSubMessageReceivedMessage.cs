/*
 * Hub message carrying the publishing object, the topic and the text payload, all set once in the
 * constructor and read-only afterwards.
 */
using TinyMessenger;

namespace WelraLia.Core.Messages
{
    /// <summary>
    /// One message received from the pub/sub broker.
    /// </summary>
    public class PubSubMessageReceivedMessage : ITinyMessage
    {
        public PubSubMessageReceivedMessage(object sender, string topic, string payload)
        {
            Sender = sender;
            Topic = topic;
            Payload = payload;
        }

        public object Sender { get; }

        public string Topic { get; }

        public string Payload { get; }
    }
}
