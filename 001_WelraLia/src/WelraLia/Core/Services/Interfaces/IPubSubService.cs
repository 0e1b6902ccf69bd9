/*
 * Asynchronous publish/subscribe connection: connect to a URL with an auth token and initial
 * topics, check or disconnect, add or remove topics, and hold a settable Status.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace WelraLia.Core.Services.Interfaces
{
    public interface IPubSubService
    {
        string Status { get; set; }

        bool IsConnected();

        Task Connect(string url, string authToken, params string[] topics);

        Task Disconnect();

        Task SubscribeToTopic(string topic);

        Task UnsubscribeFromTopic(string topic);

        Task SubscribeToTopics(params string[] topics);

        Task UnsubscribeFromTopics(List<string> topics);
    }
}
