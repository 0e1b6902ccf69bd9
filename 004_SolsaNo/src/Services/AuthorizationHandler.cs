/*
 * Adds an Authorization header from local settings to each outgoing request, then hands the
 * request to the inner handler.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using SolsaNo.Services.Interfaces;

namespace SolsaNo.Services
{
    /// <summary>
    /// Puts the stored token on each request, as "AuthTokenType AuthToken" (Bearer when no type is stored).
    /// </summary>
    public class AuthorizationHandler : DelegatingHandler
    {
        readonly ILocalSettings settings;

        public AuthorizationHandler(ILocalSettings settings, HttpMessageHandler innerHandler) : base(innerHandler)
        {
            this.settings = settings;
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // Settings are read on every request, so a newly stored token applies from the next
            // call.
            var token = settings.AuthToken;
            if (!string.IsNullOrEmpty(token))
            {
                // For example, token t1 with no stored type gives "Bearer t1". With no token, the
                // request goes out without this header.
                request.Headers.Authorization = new AuthenticationHeaderValue(string.IsNullOrEmpty(settings.AuthTokenType) ? "Bearer" : settings.AuthTokenType, token);
            }

            return base.SendAsync(request, cancellationToken);
        }
    }
}
