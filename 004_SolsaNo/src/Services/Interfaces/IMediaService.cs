/*
 * Resizes image bytes to the given width and height and returns the result as bytes.
 */
namespace SolsaNo.Services.Interfaces
{
    public interface IMediaService
    {
        byte[] ResizeImage(byte[] imageData, float width, float height);
    }
}
