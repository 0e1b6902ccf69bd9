/*
 * Runs an in-process MQTT broker and checks the shared PubSubService singleton end to end:
 * connecting with a token and topic, the credentials and client id the broker sees, delivery of a
 * broker-injected message through the Messenger as a PubSubMessageReceivedMessage, and
 * disconnecting. Broker events and the messenger subscription feed TaskCompletionSources that the
 * test awaits with ten-second timeouts, while Until polls conditions that raise no event.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using MQTTnet;
using MQTTnet.Server;
using WelraLia.Core.Helpers;
using WelraLia.Core.Messages;
using WelraLia.Core.Services;
using Xunit;

namespace SolsaNo.Tests
{
    public class PubSubServiceTests
    {
        [Fact]
        public async Task Connect_SubscribesTopics_RaisesMessages_UntilDisconnect()
        {
            // Points device storage at a fresh temp folder, so any storage the service uses during
            // this test starts empty and is specific to the run.
            Standins.DeviceStorage.DataPath = Path.Combine(Path.GetTempPath(), "solsano-test-" + Guid.NewGuid());
            // PubSubService dials MQTT's default port, so a free loopback address stands in for a free port.
            var host = $"127.0.{Random.Shared.Next(1, 255)}.{Random.Shared.Next(2, 255)}";
            // Binding the default endpoint to the chosen loopback host rather than to all
            // interfaces is what lets brokers on different hosts share MQTT's default port.
            var server = new MqttServerFactory().CreateMqttServer(new MqttServerOptionsBuilder()
                .WithDefaultEndpoint()
                .WithDefaultEndpointBoundIPAddress(IPAddress.Parse(host))
                .WithDefaultEndpointBoundIPV6Address(IPAddress.None)
                .Build());
            string userName = null, clientId = null;
            // Captures the user name and client id from the connect handshake; the assert below
            // expects the token as the user name and HLSettings.MqttClientId as the id.
            server.ValidatingConnectionAsync += e => { userName = e.UserName; clientId = e.ClientId; return Task.CompletedTask; };
            var subscribed = new TaskCompletionSource<string>();
            // TrySetResult keeps only the first subscribed topic and ignores any later
            // subscriptions.
            server.ClientSubscribedTopicAsync += e => { subscribed.TrySetResult(e.TopicFilter.Topic); return Task.CompletedTask; };
            var received = new TaskCompletionSource<PubSubMessageReceivedMessage>();
            // The returned token ends the messenger subscription and is disposed in finally, so
            // the shared Messenger does not keep this handler after the test.
            var token = Messenger.Instance.Subscribe<PubSubMessageReceivedMessage>(m => received.TrySetResult(m));
            await server.StartAsync();
            var pubSub = PubSubService.Instance;
            try
            {
                await pubSub.Connect(host, "token-1", "users/1");
                // IsConnected is polled rather than checked once, so the test does not depend on
                // the handshake being finished when Connect returns.
                await Until(() => pubSub.IsConnected());

                Assert.Equal("users/1", await subscribed.Task.WaitAsync(TimeSpan.FromSeconds(10)));
                Assert.Equal(("token-1", HLSettings.MqttClientId), (userName, clientId));

                await server.InjectApplicationMessage(new InjectedMqttApplicationMessage(
                    new MqttApplicationMessageBuilder().WithTopic("users/1").WithPayload("{\"n\":1}").Build()));
                var message = await received.Task.WaitAsync(TimeSpan.FromSeconds(10));
                Assert.Equal(("users/1", "{\"n\":1}"), (message.Topic, message.Payload));

                await pubSub.Disconnect();
                Assert.False(pubSub.IsConnected());
                // The client reports disconnected right after Disconnect; the broker's client list
                // is then polled until it is empty.
                await Until(async () => (await server.GetClientsAsync()).Count == 0);
            }
            finally
            {
                token.Dispose();
                // Disconnect runs again here, so a failure partway through still leaves the
                // singleton disconnected; on success it is called twice.
                await pubSub.Disconnect();
                await server.StopAsync();
                server.Dispose();
            }
        }

        /// <summary>
        /// Wraps a synchronous condition as a completed task, so both overloads share one polling
        /// loop.
        /// </summary>
        static Task Until(Func<bool> condition) => Until(() => Task.FromResult(condition()));

        /// <summary>
        /// Checks every 50 ms and fails with "timed out" once ten seconds pass with the condition
        /// still false; a condition that is already true returns without any delay.
        /// </summary>
        static async Task Until(Func<Task<bool>> condition)
        {
            var deadline = DateTime.UtcNow.AddSeconds(10);
            while (!await condition())
            {
                Assert.True(DateTime.UtcNow < deadline, "timed out");
                await Task.Delay(50);
            }
        }
    }
}
