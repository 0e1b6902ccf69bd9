/*
 * Uploads profile pictures through the resource API. The two UploadPhoto helpers feed a stream to
 * an upload call, one opening it from a local-storage path and the other taking it from the
 * caller. They return the reply with surrounding double quotes trimmed, so a reply wrapped in
 * quote marks comes back without them, and any exception during the upload gives null. Contact
 * pictures go as a batch of byte arrays, each wrapped as a multipart part.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using PCLStorage;
using SolsaNo.Services.Interfaces;
using SolsaNo.SAL.Interfaces;
using Refit;
using System.Collections.Generic;
using System.Linq;

namespace SolsaNo.Services
{
    public class ImageService : IImageService
    {
        private ITochiResourceApi tochiResource;

        public ImageService(ITochiResourceApi tochiResource)
        {
            this.tochiResource = tochiResource;
        }

        async Task<string> UploadPhoto(Func<Stream, Task<string>> apiCall, string filePath)
        {
            // Getting the file sits outside the try, so a missing path throws to the caller rather
            // than returning null.
            var file = await FileSystem.Current.LocalStorage.GetFileAsync(filePath);

            try
            {
                using (var fs = await file.OpenAsync(PCLStorage.FileAccess.Read))
                {
                    var uploadResult = await apiCall(fs);
                    return uploadResult?.Trim('"');
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        async Task<string> UploadPhoto(Func<Stream, Task<string>> apiCall, Stream stream)
        {
            try
            {
                // The caller's stream is disposed when the upload ends, so it can't be reused
                // afterwards.
                using (stream)
                {
                    var uploadResult = await apiCall(stream);
                    return uploadResult?.Trim('"');
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public Task<string> UploadUserProfilePic(string path)
        {
            return UploadPhoto(tochiResource.UploadUserProfilePic, path);
        }

        public Task<string> UploadUserProfilePic(Stream stream )
        {
            return UploadPhoto(tochiResource.UploadUserProfilePic, stream);
        }

        public Task<IEnumerable<string>> UploadContactProfilePic(IEnumerable<Byte[]> streams)
        {
            // Each array becomes a part named "photo.jpg"; the Select is lazy and runs when the
            // API enumerates it.
            var byteStreams = streams.Select(x => new ByteArrayPart(x, "photo.jpg", "multipart/form-data"));

            return tochiResource.UploadContactProfilePic(byteStreams);
        }
    }
}
