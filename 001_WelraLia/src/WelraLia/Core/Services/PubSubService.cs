/*
 * Wraps a managed MQTT client in a lazily created singleton. It connects with a stored client id
 * and tracks connection state in a bindable Status string. Each received message's topic and text
 * payload is forwarded to the app-wide Messenger. Connect builds the client, wires its events,
 * registers the initial topics and then starts it. Disconnect stops the client and unwires its
 * events so a later Connect can build a fresh one. Subscribe and unsubscribe calls do nothing
 * while no client exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MQTTnet;
using MQTTnet.Client;
using MQTTnet.Extensions.ManagedClient;
using MQTTnet.Protocol;
using WelraLia.Core.Helpers;
using MQTTnet.Formatter;
using WelraLia.Core.Messages;
using WelraLia.Core.Services.Interfaces;
using System.ComponentModel;

namespace WelraLia.Core.Services
{
    public class PubSubService : IPubSubService, INotifyPropertyChanged
    {
        IManagedMqttClient client;

        /// <summary>
        /// Lazy creates the single instance on the first read of Instance.
        /// </summary>
        private static readonly Lazy<PubSubService> instance = new Lazy<PubSubService>(() => new PubSubService());
        public static IPubSubService Instance => instance.Value;

        private string _status;
        public event PropertyChangedEventHandler PropertyChanged;
        public string Status
        {
            get => _status;
            set
            {
                _status = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Status"));
            }
        }


        public async Task Connect(string url, string authToken, params string[] topics)
        {
            // A second Connect while a client exists is ignored, even with a different url or
            // topics, so Disconnect must come first.
            if (client != null)
                return;

            var clientId = HLSettings.MqttClientId;
            // A new GUID is generated only when none is stored, and it is saved back to HLSettings
            // so later connects reuse the same id.
            if (clientId == null)
            {
                clientId = Guid.NewGuid().ToString();
                HLSettings.MqttClientId = clientId;
            }

            var messageBuilder = new MqttClientOptionsBuilder()
              .WithClientId(clientId)
              .WithTcpServer(url)
              .WithCredentials(authToken, string.Empty);

            var options = new ManagedMqttClientOptionsBuilder()
                .WithAutoReconnectDelay(TimeSpan.FromSeconds(5))
                .WithClientOptions(messageBuilder.Build())
                .Build();

            client = new MqttFactory().CreateManagedMqttClient();
            client.Connected += Client_Connected;
            client.Disconnected += Client_Disconnected;
            client.ApplicationMessageReceived += Client_ApplicationMessageReceived;
           
            // The client field is already assigned here, so these subscriptions reach the managed
            // client before StartAsync rather than falling through to Task.CompletedTask.
            await SubscribeToTopics(topics);

            await client.StartAsync(options);
        }

        private void Client_ApplicationMessageReceived(object sender, MqttApplicationMessageReceivedEventArgs e)
        {
            // PublishAsync is not awaited, so the handler returns without waiting for subscribers.
            Messenger.Instance.PublishAsync(new PubSubMessageReceivedMessage(this, e.ApplicationMessage.Topic, e.ApplicationMessage.ConvertPayloadToString()));
        }

        private void Client_Disconnected(object sender, MqttClientDisconnectedEventArgs e)
        {
            Status = $"Disconnected";
        }

        private void Client_Connected(object sender, MqttClientConnectedEventArgs e)
        {
            Status = $"Connected";
        }

        public async Task Disconnect()
        {
            if (client != null)
            {
                await client.StopAsync();
                client.ApplicationMessageReceived -= Client_ApplicationMessageReceived;
                client.Connected -= Client_Connected;
                client.Disconnected -= Client_Disconnected;
                // Clearing the field lets the next Connect build a new client.
                client = null;
            }
        }

        public async Task SubscribeToTopic(string topic)
        {
            await (client?.SubscribeAsync(topic) ?? Task.CompletedTask);
        }

        public async Task UnsubscribeFromTopic(string topic)
        {
            await (client?.UnsubscribeAsync(topic) ?? Task.CompletedTask);
        }

        public async Task SubscribeToTopics(params string[] topics)
        {
            // Every topic in this list is subscribed at ExactlyOnce, while SubscribeToTopic passes
            // no level.
            await (client?.SubscribeAsync(topics.Select(x => new TopicFilter(x, MqttQualityOfServiceLevel.ExactlyOnce)).ToList()) ?? Task.CompletedTask);
        }

        public async Task UnsubscribeFromTopics(List<string> topics)
        {
            await (client?.UnsubscribeAsync(topics) ?? Task.CompletedTask);
        }

        public bool IsConnected()
        {
            // Status starts as null, so this is false until the first Connected event fires.
            return Status == "Connected";
        }
    }
}
