/*
 * Supplies a plain HttpClientHandler with default settings as the native client handler.
 */
using System.Net.Http;
using SolsaNo.Services.Interfaces;

namespace SolsaNo.Services
{
    class DefaultClientHandler : INativeClientHandler
    {
        public HttpClientHandler GetNativeClientHandler()
        {
            return new HttpClientHandler();
        }
    }
}
