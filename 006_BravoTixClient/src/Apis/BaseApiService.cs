/*
 * Gives each API service one HttpClient whose requests pass through a logging handler, then a
 * server-time handler, then the caller's handler. The constructor adds the bearer token as a
 * default Authorization header. After every response carrying a Time header, the server-time
 * handler updates the shared offset between local and server clocks.
 */
using WelraLia.Core.Utilities;
using Newtonsoft.Json;
using RestLess;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace BravoTix.Client.Apis
{
    public abstract class BaseApiService
    {
        protected HttpClient Client
        {
            get; set;
        }

        public BaseApiService(HttpMessageHandler handler, Uri baseAddress, string jwtToken)
        {
            Client = new HttpClient(new LoggingHandler(new ServerTimeHandler(handler)));
            Client.BaseAddress = baseAddress;
            if (!string.IsNullOrEmpty(jwtToken))
            {
                // A token that already starts with "bearer " in any case loses those seven
                // characters so the prefix is not doubled; "bearer abc" is sent as "Bearer abc".
                if (jwtToken.ToLower().StartsWith("bearer "))
                {
                    jwtToken = jwtToken.Substring(7);
                }
                Client.DefaultRequestHeaders.Add("Authorization", "Bearer " + jwtToken);
            }
        }
    }

    class ServerTimeHandler : DelegatingHandler
    {
        public ServerTimeHandler(HttpMessageHandler innerHandler) : base(innerHandler) { }
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, System.Threading.CancellationToken cancellationToken)
        {
            var resp = await base.SendAsync(request, cancellationToken);
            if (resp != null && resp.Headers?.Contains("Time") == true)
            {
                // Offset is local now minus server time; a local 12:00:05 against a header of
                // 12:00:00 stores +5 seconds. A malformed header makes Parse throw.
                ChatClient.Current.ServerTimeOffset = DateTimeOffset.Now - DateTimeOffset.Parse(resp.Headers.GetValues("Time").First());
            }
            return resp;
        }
    }
}
