// Stands in for MQTTnet's old TopicFilter: a topic with the quality of service to subscribe it at.
using MQTTnet.Protocol;

namespace MQTTnet.Extensions.ManagedClient
{
    public class TopicFilter
    {
        public TopicFilter(string topic, MqttQualityOfServiceLevel qualityOfServiceLevel)
        {
            Topic = topic;
            QualityOfServiceLevel = qualityOfServiceLevel;
        }

        public string Topic { get; }
        public MqttQualityOfServiceLevel QualityOfServiceLevel { get; }
    }
}
