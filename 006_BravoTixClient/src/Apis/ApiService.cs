/*
 * Builds the RestLess proxies for channels, messages and users on the HttpClient that the base
 * constructor has already set up with the base address, handler chain and bearer header. Each
 * proxy is created once here and only readable from outside.
 */
using Newtonsoft.Json;
using RestLess;
using System.Net.Http;
using System;

namespace BravoTix.Client.Apis
{
    public class ApiService : BaseApiService
    {
        public IChannelsApi ChannelsApi
        {
            get; private set;
        }

        public IMessagesApi MessagesApi
        {
            get; private set;
        }

        public IUsersApi UsersApi
        {
            get; private set;
        }

		public ApiService(HttpMessageHandler handler, Uri baseAddress, string jwtToken)
                : base(handler, baseAddress, jwtToken)
        {
            var Settings = new JsonRestSettings();
            // The handler factory hands back the same handler the caller passed in, which also
            // sits innermost in the shared client's chain.
            Settings.HttpMessageHandlerFactory = () => handler;

            ChannelsApi = RestClient.For<IChannelsApi>(Client, Settings);
            MessagesApi = RestClient.For<IMessagesApi>(Client, Settings);
            UsersApi = RestClient.For<IUsersApi>(Client, Settings);
        }
    }
}
