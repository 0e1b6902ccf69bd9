// Stands in for MQTTnet's old MqttFactory: makes the managed client.
using MQTTnet.Extensions.ManagedClient;

namespace MQTTnet.Client
{
    public class MqttFactory
    {
        public IManagedMqttClient CreateManagedMqttClient() => new ManagedMqttClient();
    }
}
