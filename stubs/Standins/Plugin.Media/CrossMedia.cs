// Stand-in for Plugin.Media: the phone stand-in sets Current to its own photo picker.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        static IMedia current;

        public static IMedia Current
        {
            get => current ?? throw new InvalidOperationException("no device: CrossMedia.Current is not set");
            set => current = value;
        }
    }
}

namespace Plugin.Media.Abstractions
{
    public interface IMedia
    {
        // Null when the user picked nothing.
        Task<MediaFile> PickPhotoAsync();

        // Null when the user took no photo.
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
    }

    public class StoreCameraMediaOptions
    {
    }

    public class MediaFile
    {
        public MediaFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public Stream GetStream()
        {
            return File.OpenRead(Path);
        }
    }
}
