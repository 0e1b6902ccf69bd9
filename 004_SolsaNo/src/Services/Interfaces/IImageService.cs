/*
 * Profile picture uploads from a file path or a stream, each returning a string, plus bulk contact
 * picture uploads from byte arrays.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace SolsaNo.Services.Interfaces
{
    public interface IImageService
    {
        Task<string> UploadUserProfilePic(string path);
        Task<string> UploadUserProfilePic(Stream stream);
        Task<IEnumerable<string>> UploadContactProfilePic(IEnumerable<byte[]> streams);
    }
}
