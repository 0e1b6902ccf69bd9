using System.Diagnostics;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace WelraLia.Core.Utilities
{
    /// <summary>
    /// Writes each request and its response status to the debug log and passes both on unchanged.
    /// </summary>
    public class LoggingHandler : DelegatingHandler
    {
        public LoggingHandler(HttpMessageHandler innerHandler) : base(innerHandler)
        {
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Debug.WriteLine($"HTTP {request.Method} {request.RequestUri}");
            var response = await base.SendAsync(request, cancellationToken);
            Debug.WriteLine($"HTTP {(int)response.StatusCode} {request.Method} {request.RequestUri}");
            return response;
        }
    }
}
