/*
 * Wraps the image upload API in a RestLess proxy on the base class's HttpClient, using fresh JSON
 * settings without the handler factory ApiService sets.
 */
using Newtonsoft.Json;
using RestLess;
using System.Net.Http;
using System;

namespace BravoTix.Client.Apis
{
    public class ResourceApiService : BaseApiService
    {
        public IResourceApi ResourceApi
        {
            get;set;
        }

        public ResourceApiService(HttpMessageHandler handler, Uri baseAddress, string jwtToken)
                : base(handler, baseAddress, jwtToken)
        {
            ResourceApi = RestClient.For<IResourceApi>(Client, new JsonRestSettings());
        }
    }
}
