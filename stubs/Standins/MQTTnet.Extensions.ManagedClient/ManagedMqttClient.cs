// Stands in for MQTTnet.Extensions.ManagedClient (package): keeps an MQTTnet 5 client connected, reconnecting after the
// delay, and (re)sends every subscription made so far on each connection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MQTTnet.Protocol;

namespace MQTTnet.Extensions.ManagedClient
{
    public class ManagedMqttClient : IManagedMqttClient
    {
        readonly IMqttClient client = new MqttClientFactory().CreateMqttClient();
        readonly Dictionary<string, MqttQualityOfServiceLevel> subscriptions = new Dictionary<string, MqttQualityOfServiceLevel>();
        CancellationTokenSource stopping;
        Task running;

        public event EventHandler<MqttClientConnectedEventArgs> Connected;
        public event EventHandler<MqttClientDisconnectedEventArgs> Disconnected;
        public event EventHandler<MqttApplicationMessageReceivedEventArgs> ApplicationMessageReceived;

        public ManagedMqttClient()
        {
            client.DisconnectedAsync += e =>
            {
                // MQTTnet 5 raises this after DisconnectAsync has returned: StopAsync raises its own.
                if (stopping?.IsCancellationRequested != true)
                    Disconnected?.Invoke(this, e);
                return Task.CompletedTask;
            };
            client.ApplicationMessageReceivedAsync += e =>
            {
                ApplicationMessageReceived?.Invoke(this, e);
                return Task.CompletedTask;
            };
        }

        /// <summary>
        /// The library's client throws when it is already started. Here a second call starts
        /// another connection loop and replaces the token that StopAsync cancels.
        /// </summary>
        public Task StartAsync(ManagedMqttClientOptions options)
        {
            stopping = new CancellationTokenSource();
            running = KeepConnected(options, stopping.Token);
            return Task.CompletedTask;
        }

        async Task KeepConnected(ManagedMqttClientOptions options, CancellationToken cancel)
        {
            while (!cancel.IsCancellationRequested)
            {
                if (!client.IsConnected)
                {
                    try
                    {
                        var result = await client.ConnectAsync(options.ClientOptions, cancel);
                        List<TopicFilter> all;
                        lock (subscriptions)
                            all = subscriptions.Select(s => new TopicFilter(s.Key, s.Value)).ToList();
                        await Send(all);
                        Connected?.Invoke(this, new MqttClientConnectedEventArgs(result));
                    }
                    catch (Exception)
                    {
                        // Not reachable now: try again after the delay.
                    }
                }

                try
                {
                    await Task.Delay(options.AutoReconnectDelay, cancel);
                }
                catch (OperationCanceledException)
                {
                }
            }
        }

        public async Task StopAsync()
        {
            stopping?.Cancel();
            await (running ?? Task.CompletedTask);
            if (client.IsConnected)
            {
                await client.DisconnectAsync();
                Disconnected?.Invoke(this, new MqttClientDisconnectedEventArgs(true, null, MqttClientDisconnectReason.NormalDisconnection, null, null, null));
            }
        }

        public Task SubscribeAsync(string topic) => SubscribeAsync(new[] { new TopicFilter(topic, MqttQualityOfServiceLevel.AtMostOnce) });

        public async Task SubscribeAsync(IEnumerable<TopicFilter> topicFilters)
        {
            var filters = topicFilters.ToList();
            lock (subscriptions)
            {
                foreach (var filter in filters)
                    subscriptions[filter.Topic] = filter.QualityOfServiceLevel;
            }

            // While connected, new subscriptions go to the broker at once. The library's client
            // queues them for its connection loop instead.
            if (client.IsConnected)
                await Send(filters);
        }

        public Task UnsubscribeAsync(string topic) => UnsubscribeAsync(new[] { topic });

        public async Task UnsubscribeAsync(IEnumerable<string> topics)
        {
            var list = topics.ToList();
            lock (subscriptions)
            {
                foreach (var topic in list)
                    subscriptions.Remove(topic);
            }

            if (client.IsConnected && list.Count > 0)
            {
                var builder = new MqttClientUnsubscribeOptionsBuilder();
                foreach (var topic in list)
                    builder.WithTopicFilter(topic);
                await client.UnsubscribeAsync(builder.Build());
            }
        }

        async Task Send(List<TopicFilter> filters)
        {
            if (filters.Count == 0)
                return;

            var builder = new MqttClientSubscribeOptionsBuilder();
            foreach (var filter in filters)
                builder.WithTopicFilter(filter.Topic, filter.QualityOfServiceLevel);
            await client.SubscribeAsync(builder.Build());
        }
    }
}
