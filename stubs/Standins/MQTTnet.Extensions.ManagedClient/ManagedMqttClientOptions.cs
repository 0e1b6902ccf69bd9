// Stands in for MQTTnet.Extensions.ManagedClient (package): the managed client's options and their builder.
using System;

namespace MQTTnet.Extensions.ManagedClient
{
    public class ManagedMqttClientOptions
    {
        public MqttClientOptions ClientOptions { get; set; }
        public TimeSpan AutoReconnectDelay { get; set; } = TimeSpan.FromSeconds(5);
    }

    public class ManagedMqttClientOptionsBuilder
    {
        readonly ManagedMqttClientOptions options = new ManagedMqttClientOptions();

        public ManagedMqttClientOptionsBuilder WithAutoReconnectDelay(TimeSpan delay)
        {
            options.AutoReconnectDelay = delay;
            return this;
        }

        public ManagedMqttClientOptionsBuilder WithClientOptions(MqttClientOptions clientOptions)
        {
            options.ClientOptions = clientOptions;
            return this;
        }

        /// <summary>
        /// If none were set, the options come back with a null ClientOptions, where the library's
        /// builder throws.
        /// </summary>
        public ManagedMqttClientOptions Build() => options;
    }
}
