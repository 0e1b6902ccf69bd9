/*
 * Wraps the device-token API in a RestLess proxy on the base class's HttpClient, created without
 * any settings object.
 */
using RestLess;
using System.Net.Http;
using System;

namespace BravoTix.Client.Apis
{
    public class RealTimeApiService : BaseApiService
    {
        public IRealTimeApi RealTimeApi
        {
            get;set;
        }

        public RealTimeApiService(HttpMessageHandler handler, Uri baseAddress, string jwtToken)
                : base(handler, baseAddress, jwtToken)
        {
            RealTimeApi = RestClient.For<IRealTimeApi>(Client);
        }
    }
}
