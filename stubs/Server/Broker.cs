// Part of the server stand-in: the MQTT broker that carries chat events (MQTTnet.Server on 127.0.0.1).
using System.Net;
using System.Threading.Tasks;
using MQTTnet;
using MQTTnet.Protocol;
using MQTTnet.Server;

namespace SolsaNo.Server
{
    public class Broker
    {
        readonly Store store;
        MqttServer server;
        public int Port { get; }

        public Broker(Store store, int port)
        {
            this.store = store;
            Port = port;
        }

        public async Task StartAsync()
        {
            var factory = new MqttServerFactory();
            var options = factory.CreateServerOptionsBuilder()
                .WithDefaultEndpoint()
                .WithDefaultEndpointBoundIPAddress(IPAddress.Loopback)
                .WithDefaultEndpointPort(Port)
                .Build();
            server = factory.CreateMqttServer(options);
            // The user name is the app's bearer token; unknown tokens are refused.
            server.ValidatingConnectionAsync += e =>
            {
                lock (store.Lock)
                    if (store.UserOfToken(e.UserName) == null)
                        e.ReasonCode = MqttConnectReasonCode.BadUserNameOrPassword;
                return Task.CompletedTask;
            };
            await server.StartAsync();
        }

        public Task PublishAsync(string topic, string payload) =>
            server.InjectApplicationMessage(new InjectedMqttApplicationMessage(
                new MqttApplicationMessageBuilder().WithTopic(topic).WithPayload(payload).Build()) { SenderClientId = "server" });

        public Task StopAsync() => server.StopAsync();
    }
}
