// Stands in for MQTTnet.Extensions.ManagedClient (package): the managed client's interface, as PubSubService uses it.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MQTTnet.Extensions.ManagedClient
{
    public interface IManagedMqttClient
    {
        event EventHandler<MqttClientConnectedEventArgs> Connected;
        event EventHandler<MqttClientDisconnectedEventArgs> Disconnected;
        event EventHandler<MqttApplicationMessageReceivedEventArgs> ApplicationMessageReceived;

        Task StartAsync(ManagedMqttClientOptions options);
        Task StopAsync();

        Task SubscribeAsync(string topic);
        Task SubscribeAsync(IEnumerable<TopicFilter> topicFilters);
        Task UnsubscribeAsync(string topic);
        Task UnsubscribeAsync(IEnumerable<string> topics);
    }
}
