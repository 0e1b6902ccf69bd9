/*
 * Returns an HttpClientHandler supplied by the platform implementation.
 */
using System.Net.Http;

namespace SolsaNo.Services.Interfaces
{
    public interface INativeClientHandler
    {
        HttpClientHandler GetNativeClientHandler();
    }
}
