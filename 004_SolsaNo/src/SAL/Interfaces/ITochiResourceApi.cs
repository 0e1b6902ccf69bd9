/*
 * Refit multipart image uploads to a separate resource API.
 */
using Refit;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace SolsaNo.SAL.Interfaces
{
    public interface ITochiResourceApi
    {
        [Multipart, Post("/image")]
        Task<string> UploadUserProfilePic(Stream stream);

        /// <summary>
        /// Each MultipartItem in the sequence is sent as its own part of a single request.
        /// </summary>
        [Multipart, Post("/image/contact")]
        Task<IEnumerable<string>> UploadContactProfilePic(IEnumerable<MultipartItem> streams);
    }
}
