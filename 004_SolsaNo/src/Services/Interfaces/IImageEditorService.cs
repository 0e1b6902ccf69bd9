/*
 * Takes an image stream and returns a stream with its orientation adjusted.
 */
using System.IO;

namespace SolsaNo.Services.Interfaces
{
    public interface IImageEditorService
    {
        Stream FixOrientation(Stream stream);
    }
}
