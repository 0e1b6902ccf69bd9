/*
 * Declares one endpoint that posts a local file as chat image content.
 */
using RestLess;
using System.IO;
using System.Threading.Tasks;
using BelriviaResourceServer.Dtos;

namespace BravoTix.Client.Apis
{
    public interface IResourceApi
    {
        [Post("/image/chat")]
        Task<UploadImageResponse> UploadChatImage([Content] FileInfo file);
    }
}
